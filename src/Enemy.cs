/*
 * Drives the boss's look from its health. TakeDamage only subtracts; the Update that runs each
 * frame picks the boss sprite and dialog message from the current health and, at zero or below,
 * ends the fight. It does this by setting the dead animator state, showing the end screen, and
 * disabling the damagers and the hero. Instance is used by Hero.restart to refill health and
 * restore fullBoss.
 */
using UnityEngine;
using UnityEngine.UI;

public enum StatesBoss
{
    idle = 0,
    dead = 1
}

public class Enemy : MonoBehaviour
{
    public int health;
    [SerializeField] private Sprite hurtBoss;
    [SerializeField] private Sprite superHurtBoss;
    [SerializeField] private Sprite deadBoss;
    [SerializeField] public Sprite fullBoss;
    [SerializeField] private Sprite secondMessage;
    [SerializeField] private Sprite thirdMessage;
    [SerializeField] private Sprite deadMessage;
    [SerializeField] private Image dialogWindow;
    [SerializeField] private GameObject endScreen;
    [SerializeField] private GameObject damagers;
    private Animator anim;

    /// <summary>
    /// Reads and writes the Animator integer parameter "State" as a StatesBoss value.
    /// </summary>
    private StatesBoss State
    {
        get { return (StatesBoss)anim.GetInteger("State"); }

        set { anim.SetInteger("State", (int)value); }
    }

    public static Enemy Instance { get; set; }

    private void Awake()
    {
        anim = GetComponent<Animator>();
        Instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The lower band is tested first so it wins. Health 20 gets hurtBoss and secondMessage,
        // and 10 gets superHurtBoss and thirdMessage. At 35 or more nothing is changed here.
        if (health < 17)
        {
            GetComponentInChildren<UnityEngine.UI.Image>().sprite = superHurtBoss;
            dialogWindow.sprite = thirdMessage;
        }
        else if (health < 35)
        {
            GetComponentInChildren<UnityEngine.UI.Image>().sprite = hurtBoss;
            dialogWindow.sprite = secondMessage;
        }

        // Runs after the band checks, so a non-positive health first takes the lowest band and is
        // then overwritten with the dead sprite and message.
        if (health <= 0)
        {
            State = StatesBoss.dead;
            GetComponentInChildren<UnityEngine.UI.Image>().sprite = deadBoss;
            dialogWindow.sprite = deadMessage;
            endScreen.SetActive(true);
            damagers.SetActive(false);
            Hero.Instance.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// There is no clamp, so health can go negative. The Update that runs each frame treats any
    /// value at or below zero as dead.
    /// </summary>
    public void TakeDamage(int damage)
    {
        this.health -= damage;
        Debug.Log(health);
    }
}
