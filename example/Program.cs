// Does the Unity editor's part: lays out the menu and the arena and plays typed commands (README names them).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Program.Main below wires the game to the stub engine. Setup builds the scenes, Play turns one
/// text command into input and frames, and Status prints one line of state.
/// </summary>
public static class Program
{
    /// <summary>
    /// Index of the scene last built, 0 for Menu and 1 for Arena, set by the builders themselves;
    /// Status relies on it to know whether the arena objects exist.
    /// </summary>
    public static int scene;
    /// <summary>
    /// The three heart images made by Arena and handed to Hero through its hearts field; Status
    /// counts those whose sprite is named aliveHeart.
    /// </summary>
    public static Image[] hearts;
    private static Image dialog;
    private static GameObject endScreen;

    public static void Main()
    {
        Setup();
        // Reads commands until end of input and prints the status after each one, rejected lines
        // included.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Play(line.Trim());
            Console.WriteLine(Status());
        }
    }

    public static void Setup()
    {
        // The order fixes the indices: Menu is scene 0 and Arena is scene 1, the index the menu
        // button passes to Select.
        SceneManager.scenes = new Action[] { Menu, Arena };
        SceneManager.LoadScene(0);
    }

    public static void Play(string line)
    {
        string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A click presses the first live button in object order. In the arena the end screen's
        // button only counts once that object is active, because Live checks activeInHierarchy.
        if (line == "click")
        {
            Button button = Engine.Live<Button>().FirstOrDefault();
            button?.onClick.Invoke();
            if (button == null)
            {
                Console.WriteLine("no button on screen");
            }
        }
        else if (f is [_, _, "0" or "1", _] && f.Take(2).All(a => a is "-1" or "0" or "1") && int.TryParse(f[3], out int frames))
        {
            // This branch is reached only for exactly four fields: each axis -1, 0 or 1, a mouse
            // flag of 0 or 1, and an integer frame count. For "-1 1 0 30" the hero gets left and
            // up input for 30 frames. The values stay in Input until the next such command, and a
            // count of zero or below plays no frame.
            Input.axes["Horizontal"] = int.Parse(f[0]);
            Input.axes["Vertical"] = int.Parse(f[1]);
            Input.mouseButtons[0] = f[2] == "1";
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }
        else
        {
            Console.WriteLine("usage: H V M N (axes, mouse button, frames) or click");
        }
    }

    public static string Status()
    {
        // Only the arena has the objects read below, so the menu reports just its index.
        if (scene == 0)
        {
            return "scene=0";
        }

        Vector3 hero = Hero.Instance.transform.position;
        Vector3 hummer = Hummer.Instance.transform.position;
        // Invariant culture keeps the decimal point a dot, so text such as hero=1.74,0.00 matches
        // in every locale.
        return string.Format(CultureInfo.InvariantCulture,
            "scene=1 hero={0:F2},{1:F2} flipX={2} state={3} hearts={4} heroActive={5} boss={6} portrait={7} dialog={8} hummer={9:F2},{10:F2} endScreen={11}",
            hero.x, hero.y, Hero.Instance.GetComponent<SpriteRenderer>().flipX, Hero.Instance.GetComponent<Animator>().GetInteger("State"),
            hearts.Count(h => h.sprite.name == "aliveHeart"), Hero.Instance.gameObject.activeSelf, Enemy.Instance.health,
            Enemy.Instance.GetComponentInChildren<Image>().sprite.name, dialog.sprite.name, hummer.x, hummer.y, endScreen.activeSelf);
    }

    private static void Menu()
    {
        scene = 0;
        var menu = new GameObject("menu");
        SwitchScene switchScene = menu.AddComponent<SwitchScene>();
        // The handler passes 1, which is Arena's index in Setup's scene array.
        menu.AddComponent<Button>().onClick.AddListener(() => switchScene.Select(1));
    }

    private static void Arena()
    {
        scene = 1;
        // Every field value is set right after its AddComponent. LoadScene calls Wake only after
        // this builder returns, so Awake already sees the values.
        GameObject hero = Place("hero", 0, 0, null);
        GameObject boss = Place("boss", 0, 5, null);
        var bullet = new GameObject("bullet");
        var damagers = new GameObject("damagers");
        endScreen = new GameObject("endScreen");
        endScreen.AddComponent<Button>();
        endScreen.SetActive(false);
        // The bullet object serves as a template handed to Gun. Destroying it takes the object
        // itself out of Engine.objects at the end of the first frame, but its components are still
        // added below and Gun keeps the reference.
        UnityEngine.Object.Destroy(bullet);
        // whatIsSolid is 1 << 8 = 256, the bit for layer 8, which is the boss's layer set below.
        Add<Bullet>(bullet, ("speed", 10f), ("lifetime", 2f), ("damage", 5), ("whatIsSolid", new LayerMask { value = 1 << 8 }));
        hero.AddComponent<Animator>();
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<BoxCollider2D>();
        hero.AddComponent<SpriteRenderer>();
        Add<Gun>(hero, ("shotPoint", hero.transform), ("startTimeBtwShots", 0.2f), ("bullet", bullet));
        // Each Blank call makes a new Sprite, so sprites are told apart by name, as Status does.
        hearts = new[] { 0, 1, 2 }.Select(i => Add<Image>(new GameObject("heart"), ("sprite", Blank("aliveHeart")))).ToArray();
        Add<Hero>(hero, ("hearts", hearts), ("aliveHeart", Blank("aliveHeart")), ("deadHeart", Blank("deadHeart")),
            ("deadHero", Blank("deadHero")), ("endScreen", endScreen), ("damagers", damagers), ("boss", boss));

        boss.tag = "Enemy";
        boss.layer = 8;
        boss.AddComponent<Animator>();
        Add<BoxCollider2D>(boss, ("size", new Vector2(4, 2)));
        // The portrait is a child of the boss, which has no Image of its own, so Status finds it
        // with GetComponentInChildren.
        Add<Image>(Place("portrait", 0, 5, boss), ("sprite", Blank("fullBoss")));
        dialog = Add<Image>(new GameObject("dialog"), ("sprite", Blank("firstMessage")));
        Add<Enemy>(boss, ("health", 90), ("hurtBoss", Blank("hurtBoss")), ("superHurtBoss", Blank("superHurtBoss")),
            ("deadBoss", Blank("deadBoss")), ("fullBoss", Blank("fullBoss")), ("secondMessage", Blank("secondMessage")),
            ("thirdMessage", Blank("thirdMessage")), ("deadMessage", Blank("deadMessage")), ("dialogWindow", dialog),
            ("endScreen", endScreen), ("damagers", damagers));

        // Hummer and damageReg are children of damagers. One SetActive on that object switches
        // both, since activeInHierarchy follows the parent chain.
        GameObject hummer = Place("hummer", -4, -2, damagers);
        hummer.AddComponent<BoxCollider2D>();
        Add<Hummer>(hummer, ("endPoint", new Vector3(4, -2, 0)), ("delay", 200));
        GameObject damageReg = Place("damageReg", 3, 0, damagers);
        damageReg.AddComponent<BoxCollider2D>();
        damageReg.AddComponent<DamageReg>();
    }

    private static GameObject Place(string name, float x, float y, GameObject parent)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0);
        // A null parent leaves the object at the top level.
        obj.transform.parent = parent?.transform;
        return obj;
    }

    private static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>
    /// Sets fields by name through reflection, private ones too, so serialized fields can be filled
    /// without an editor. A name that T does not declare makes GetField return null and SetValue
    /// throw. A value of the wrong type also throws.
    /// </summary>
    private static T Add<T>(GameObject obj, params (string, object)[] fields) where T : Component, new()
    {
        T component = obj.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }

        return component;
    }
}
