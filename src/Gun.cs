using UnityEngine;

public class Gun : MonoBehaviour
{
    public GameObject bullet;
    public Transform shotPoint;

    private float timeBtwShots;
    public float startTimeBtwShots;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Fires at most once per startTimeBtwShots seconds while the button is held; with 0.2 that
        // is five bullets a second.
        if (timeBtwShots <= 0f)
        {
            if (Input.GetMouseButton(0))
            {
                // The bullet takes the gun's rotation, since it travels along its own up axis.
                Instantiate(bullet, shotPoint.position, transform.rotation);
                timeBtwShots = startTimeBtwShots;
            }
        }
        else
        {
            timeBtwShots -= Time.deltaTime;
        }
    }
}
