// Stands in for the Unity engine: the objects, components and services that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Unlike Unity, the copy keeps the name without "(Clone)" and gets no children or rotation.
    /// Its components are shallow member-wise clones, and their references into the original are
    /// not redirected to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        foreach (Component c in original.components.Skip(1))
        {
            copy.Add((Component)c.MemberwiseClone());
        }

        return copy;
    }

    /// <summary>
    /// The object leaves Engine.objects when a later Frame finishes the wait. Unlike Unity, its
    /// children stay, and references to it never compare equal to null.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => Engine.Run(Later(obj, t));

    private static IEnumerator Later(GameObject obj, float t)
    {
        yield return new WaitForSeconds(t);
        Engine.objects.Remove(obj);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() => Add(new T());

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? Engine.objects
        .Where(o => o.transform.parent == transform).Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;

    /// <summary>
    /// These are fixed world axes here, while Unity's follow the transform's rotation.
    /// </summary>
    public Vector3 up => new Vector3(0, 1, 0);

    public Vector3 right => new Vector3(1, 0, 0);

    public void Translate(Vector3 translation) => position = position + translation;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool flipX;
}

public class Animator : Behaviour
{
    private readonly Dictionary<string, int> integers = new();

    public int GetInteger(string name) => integers.GetValueOrDefault(name);

    public void SetInteger(string name, int value) => integers[name] = value;
}

public class Rigidbody2D : Component
{
    public Vector2 position => transform.position;

    public void MovePosition(Vector2 position) => transform.position = position;
}

public class Collider2D : Behaviour
{
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    internal bool Overlaps(Vector2 center, Vector2 otherSize) =>
        System.Math.Abs(transform.position.x - center.x) * 2 < size.x + otherSize.x
        && System.Math.Abs(transform.position.y - center.y) * 2 < size.y + otherSize.y;
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class SerializeField : System.Attribute
{
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Time
{
    public static float deltaTime = 0.02f;
    public static float fixedDeltaTime = 0.02f;
}

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly bool[] mouseButtons = new bool[3];

    /// <summary>
    /// This returns the same as GetAxisRaw, while Unity's GetAxis smooths keyboard input over time.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetMouseButton(int button) => mouseButtons[button];
}
