using UnityEngine;

public class Entity : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Empty by default so subclasses choose their own reaction.
    /// </summary>
    public virtual void GetDamage()
    {
    }

    public virtual void Die()
    {
        Destroy(gameObject);
    }
}
