/*
 * Lets an object take shell hits, catch fire when its health is low, and then act as a shell
 * itself. Each Shell or EnemyShell hit plays kan and lowers objectHP. Once objectHP is below 3,
 * the fire effect turns on and the Fire clip plays. A hit at zero stops the body, sends
 * EnemyDeadMessage to Enemy and removes this object after eight seconds.
 */
using UnityEngine;

public class FireCar : MonoBehaviour
{
    public GameObject Effect_Fire;
    public AudioClip kan;
    public AudioClip Fire;
    public AudioSource Source;
    public int objectHP;
    public float force;
    Rigidbody rb;
    public GameObject Enemy;

    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
        Effect_Fire.SetActive(false);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Shell")
        {
            Source.PlayOneShot(kan);
            if (objectHP > 0)
            {
                objectHP--;

                // With objectHP 4, the second hit brings it to 2 and lights the fire. Each later
                // hit that still finds objectHP above zero plays the Fire clip again, because this
                // test runs on every such hit.
                if (objectHP < 3)
                {
                    Effect_Fire.SetActive(true);
                    Source.PlayOneShot(Fire);
                }
            }
            else
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;

                Enemy.SendMessage("EnemyDeadMessage");
                Destroy(gameObject, 8f);
            }
        }

        if (other.gameObject.tag == "EnemyShell")
        {
            Source.PlayOneShot(kan);
            if (objectHP > 0)
            {
                objectHP--;
                if (objectHP < 3)
                {
                    Effect_Fire.SetActive(true);
                    Source.PlayOneShot(Fire);
                }
            }
            else
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;

                Enemy.SendMessage("EnemyDeadMessage");
                Destroy(gameObject, 8f);
            }
        }
        // At objectHP 2 or less, touching the Player retags this object EnemyShell and touching an
        // Enemy retags it Shell. Scripts that check those tags then treat it as a shell, and the
        // other body is pushed along this object's forward axis.
        if (other.gameObject.tag == "Player" && objectHP <= 2)
        {
            gameObject.tag = "EnemyShell";
            other.rigidbody.AddForce(transform.forward * force);
        }
        if (other.gameObject.tag == "Enemy" && objectHP <= 2)
        {
            gameObject.tag = "Shell";
            other.rigidbody.AddForce(transform.forward * force);
        }
    }
}
