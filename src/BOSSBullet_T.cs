/*
 * A boss shell that waits Fair2_time seconds, then is pushed along its own forward axis every
 * frame, plays cannon2 once and is set to be destroyed BulletDestroy seconds later. Its trigger
 * turns the whole hierarchy root toward a Player that enters or leaves it, and its collisions
 * shove any rigidbody it hits.
 */
using UnityEngine;

public class BOSSBullet_T : MonoBehaviour
{
    public float shotSpeed;
    public float force;
    public float BulletDestroy;
    public float Fair2_time;
    private float timeElapsed;
    public AudioSource Source;
    public AudioClip cannon2;
    public Rigidbody EnemyshellRb;
    private GameObject target;
    /// <summary>
    /// Makes sure the launch sound plays on the first frame past Fair2_time and on no later frame.
    /// </summary>
    private bool Shott_On;

    // Use this for initialization
    void Start()
    {
        Source = GetComponent<AudioSource>();
        EnemyshellRb = GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
        }

    }

    void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
        }

    }

    void Update()
    {
        timeElapsed += Time.deltaTime;
        // Once Fair2_time has passed, this block runs on every later frame; the sound only on the
        // first.
        if (timeElapsed >= Fair2_time)
        {
            EnemyshellRb.AddForce(transform.forward * shotSpeed);
            if (!Shott_On)
            {
                Shott_On = true;
                Source.PlayOneShot(cannon2);
            }
            Destroy(gameObject, BulletDestroy);
        }
    }	

    void OnCollisionEnter(Collision collision)
	{
		if(collision.rigidbody != null)
		{
			// The push follows the bullet's forward axis rather than the contact direction, so the
			// hit body is shoved the way the shell faces.
			collision.rigidbody.AddForce (transform.forward * force);
		}

	}
}
