/*
 * Launches the shell along its forward axis at speed with a firing sound. On its first collision
 * it spawns effectPrefab1 at the first contact point, pushes the struck rigidbody along the
 * shell's forward axis by force, then removes the shell.
 */
using UnityEngine;

public class Bullet_VS : MonoBehaviour
{
    public GameObject effectPrefab1;
    public float speed;
    public float force;
    public AudioSource Source;
    public AudioClip cannon2;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
        Source = GetComponent<AudioSource>();
        Source.PlayOneShot(cannon2);
    }

    void OnCollisionEnter(Collision collision) {
        ContactPoint point = collision.contacts[0];
        GameObject effect1 = Instantiate(effectPrefab1, point.point, Quaternion.identity);
        if (collision.rigidbody != null) {
            collision.rigidbody.AddForce(transform.forward * force);
        }
        Destroy(gameObject);
    }
}
