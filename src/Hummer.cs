using System.Threading;
using UnityEngine;

public class Hummer : Entity
{
    [SerializeField] private Vector3 endPoint;

    [SerializeField] private int delay;

    [SerializeField] private float startPoint;

    public Vector3 startPoint1;

    private float cd = 0F;

    private bool isMovingToEnd;

    private bool isAllyToMove;

    public static Hummer Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        isAllyToMove = false;
        cd = 0F;
        startPoint1 = transform.position;

        // Blocks the main thread for delay milliseconds, freezing the whole game, before movement
        // is allowed.
        Thread.Sleep(delay);
        isAllyToMove = true;
    }

    private void Move()
    {
        if (isAllyToMove)
        {
            var curPosition = isMovingToEnd == true ? endPoint : startPoint1;
            // Step of 0.01 units per frame, so speed depends on frame rate.
            transform.position = Vector3.MoveTowards(transform.position, curPosition, 0.01F);

            // Exact equality works because MoveTowards lands on the target once within one step.
            if (transform.position == curPosition)
            {
                isMovingToEnd = !isMovingToEnd;
            }
        }
    }

    private void isDamageActive()
    {
        if (cd <= 0)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            // Cooldown falls by 0.001 per frame, so 5 takes 5000 frames regardless of frame rate.
            cd -= 0.001f;
        }
    }

    private void Update()
    {
        Move();
        isDamageActive();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject == Hero.Instance.gameObject)
        {
            Hero.Instance.GetDamage();
            // The collider is disabled after a hit so the hero loses one life per contact until
            // the cooldown ends.
            cd = 5F;
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
