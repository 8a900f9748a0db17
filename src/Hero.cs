/*
 * Controls the player. Update reads input into moveVelocity, FixedUpdate applies it to the
 * Rigidbody2D, and Update also redraws the hearts from lives. GetDamage is called by colliding
 * hazards and moves the animator through hurt states. At zero lives it shows the end screen and
 * hooks its button to restart, which resets the hero, the boss and the Hummer through their static
 * Instance properties.
 */
using UnityEngine;
using UnityEngine.UI;

public enum States
{
    idle = 0,
    idleHurt = 1,
    idleSuperhurt = 2,
    dead = 3
}

public class Hero : MonoBehaviour
{
    [SerializeField] private int lives = 3;
    [SerializeField] private float speed = 3F;
    [SerializeField] private Image[] hearts;
    [SerializeField] private Sprite aliveHeart;
    [SerializeField] private Sprite deadHeart;
    [SerializeField] private Sprite deadHero;
    [SerializeField] private GameObject endScreen;
    [SerializeField] private GameObject damagers;
    [SerializeField] private GameObject boss;
    private Rigidbody2D rb;
    public SpriteRenderer sprite;
    private Vector2 moveVelocity;
    private Animator anim;

    public static Hero Instance { get; set; }

    /// <summary>
    /// Mirrors the Animator integer parameter "State" as a States value.
    /// </summary>
    private States State
    {
        get { return (States)anim.GetInteger("State"); }

        set { anim.SetInteger("State", (int)value); }
    }

    /// <summary>
    /// Instance is set here in Awake because other scripts compare collisions against
    /// Hero.Instance.gameObject.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        anim = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = rb.GetComponentInChildren<SpriteRenderer>();
    }

    public void GetDamage()
    {
        // Decrements first, then branches on the new value. Starting from 3, the first hit gives
        // idleHurt, the second idleSuperhurt, and the third death.
        lives--;
        if (lives == 2)
        {
            State = States.idleHurt;
        }
        else if (lives == 1)
        {
            State = States.idleSuperhurt;
        }
        else if (lives == 3)
        {
            State = States.idle;
        }
        else if (lives <= 0)
        {
            // Hearts are cleared here because deactivating the hero below stops the Update loop
            // that normally redraws them.
            for (int i = 0; i < hearts.Length; i++)
            {
                hearts[i].sprite = deadHeart;
            }

            State = States.dead;
            sprite.sprite = deadHero;
            endScreen.SetActive(true);
            damagers.SetActive(false);
            Instance.gameObject.SetActive(false);
            // Removing before adding keeps a single restart listener across repeated deaths.
            endScreen.GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveListener(restart);
            endScreen.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(restart);
        }
    }

    public void restart()
    {
        // Returns the Hummer to the position it recorded in its Start. Then it re-enables the hero
        // and hazards with three lives, and refills the boss to 90 health.
        Hummer.Instance.transform.position = Hummer.Instance.startPoint1;
        endScreen.SetActive(false);
        damagers.SetActive(true);
        Instance.gameObject.SetActive(true);
        lives = 3;
        State = States.idle;
        Enemy.Instance.health = 90;
        Enemy.Instance.GetComponentInChildren<UnityEngine.UI.Image>().sprite = Enemy.Instance.fullBoss;
    }


    private void Run()
    {
        // The smoothed axis in dir is used only for facing, while motion uses the raw axes for
        // movement.
        Vector3 dir = transform.right * Input.GetAxis("Horizontal");
        Vector2 motion = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        // Normalizing keeps diagonal speed equal. For input (1,1) it becomes about (0.707,0.707),
        // times speed 3 is about (2.12,2.12), a magnitude of 3.
        moveVelocity = motion.normalized * speed;

        // With no horizontal input dir.x is 0, so the sprite is flipped.
        sprite.flipX = dir.x <= 0.0f;
    }

    // Update is called once per frame
    private void Update()
    {
        Run();

        // Hearts below the lives count are alive. With lives 2 and three hearts, the first two are
        // alive and the third is dead.
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < lives)
            {
                hearts[i].sprite = aliveHeart;
            }
            else
            {
                hearts[i].sprite = deadHeart;
            }
        }
    }

    private void FixedUpdate()
    {
        // With speed 3 and a 0.02 s fixed step, this moves 0.06 units per step.
        rb.MovePosition(rb.position + moveVelocity * Time.fixedDeltaTime);
    }
}
