/*
 * Is a hazard that waits delay milliseconds and then shuttles between its starting position and
 * endPoint. When it touches the hero it deals one hit and disables its collider for five seconds.
 * Instance lets Hero.restart move it back to startPoint1.
 */
using System.Collections;
using UnityEngine;

public class Hummer : Entity
{
    [SerializeField] private Vector3 endPoint;

    [SerializeField] private int delay;

    [SerializeField] private float startPoint;

    public Vector3 startPoint1;

    private float cd = 0F;

    private bool isMovingToEnd;

    private bool isAllowedToMove;

    public static Hummer Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    private IEnumerator Start()
    {
        isAllowedToMove = false;
        cd = 0F;
        startPoint1 = transform.position;

        // Divides delay to turn milliseconds into seconds, so 1500 waits 1.5 s.
        yield return new WaitForSeconds(delay / 1000F);
        isAllowedToMove = true;
    }

    private void Move()
    {
        if (isAllowedToMove)
        {
            var curPosition = isMovingToEnd == true ? endPoint : startPoint1;
            transform.position = Vector3.MoveTowards(transform.position, curPosition, 0.5F * Time.deltaTime);

            // Exact equality is reached because MoveTowards returns the target once it is within
            // one step.
            if (transform.position == curPosition)
            {
                isMovingToEnd = !isMovingToEnd;
            }
        }
    }

    private void UpdateCooldown()
    {
        if (cd <= 0)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            cd -= Time.deltaTime;
        }
    }

    private void Update()
    {
        Move();
        UpdateCooldown();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject == Hero.Instance.gameObject)
        {
            Hero.Instance.GetDamage();
            // The collider stays off until UpdateCooldown counts cd down to zero and turns it back
            // on.
            cd = 5F;
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
