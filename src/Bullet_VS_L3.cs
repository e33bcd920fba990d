/*
 * Launches the shell forward at speed with a firing sound. Each collision spawns effectPrefab1 at
 * the first contact point, and each collision with a rigidbody pushes that body along the shell's
 * forward axis and costs one ShellHP. The shell is removed on touching an object tagged Ground or
 * after 30 rigidbody hits.
 */
using UnityEngine;

public class Bullet_VS_L3 : MonoBehaviour {
    public GameObject effectPrefab1;
    public float speed;
    public float force;
    public AudioSource Source;
    public AudioClip cannon2;
    private int ShellHP = 30;

    // Start is called before the first frame update
    void Start() {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
        Source = GetComponent<AudioSource>();
        Source.PlayOneShot(cannon2);
    }

    void OnCollisionEnter(Collision other)
    {
        ContactPoint point = other.contacts[0];
        GameObject effect1 = Instantiate(effectPrefab1, point.point, Quaternion.identity);

        if (other.gameObject.tag == "Ground") {
            Destroy(gameObject);
        }
        if (other.rigidbody != null) {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;//180度反転バグ防止
            other.rigidbody.AddForce(transform.forward * force);
            ShellHP--;
        }

        if (ShellHP <= 0) {
            Destroy(gameObject);
        }
    }
}
