/*
 * Pushes any rigidbody it hits along its own forward axis by force, and removes itself on touching
 * a Player-tagged object.
 */
using UnityEngine;

public class BOSSBullet_D : MonoBehaviour
{
    public float force;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody != null)
        {

            collision.rigidbody.AddForce(transform.forward * force);
        }

        if (collision.gameObject.tag == "Player")
        {

            Destroy(gameObject);
        }
    }
}
