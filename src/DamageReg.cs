using UnityEngine;

public class DamageReg : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the hero is affected; contact with any other object is ignored.
        if (collision.gameObject == Hero.Instance.gameObject)
        {
            Hero.Instance.GetDamage();
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
