/*
 * Drives a projectile that turns its whole hierarchy toward any Enemy it enters or leaves. It
 * waits Fair2_time seconds, then pushes itself forward and schedules its own removal. On collision
 * it knocks any body with a Rigidbody along its forward axis.
 */
using UnityEngine;

public class PlayerBullet_T : MonoBehaviour
{
    public float shotSpeed;
    public float force;
    public float BulletDestroy;
    public float Fair2_time;
    float timeElapsed = 0.0f;
    public AudioSource Source;
    public AudioClip cannon2;
    public Rigidbody EnemyshellRb;
    GameObject target;
    bool Shott_On;

    void Start()
    {
        Source = GetComponent<AudioSource>();
        // Replaces any Inspector value of EnemyshellRb with this object's own Rigidbody, which is
        // the body pushed in Update.
        EnemyshellRb = GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            // Rotating transform.root also turns this child, so the forward direction used by the
            // later AddForce calls follows the new facing.
            transform.root.LookAt(target.transform.position);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy")) //これはExit
        {
            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
        }
    }

    void Update()
    {
        timeElapsed += Time.deltaTime;
        // timeElapsed is never reset here, so the force repeats every frame until the object is
        // removed BulletDestroy seconds later; the sound plays on the first of them.
        if (timeElapsed >= Fair2_time)
        {
            EnemyshellRb.AddForce(transform.forward * shotSpeed);
            if (!Shott_On)
            {
                Shott_On = true;
                Source.PlayOneShot(cannon2);
            }
            Destroy(this.gameObject, BulletDestroy);
        }
    }

    //ぶつかった時にはね飛ばす
    private void OnCollisionEnter(Collision collision)
    {
        //相手のRigidbodyを取得し、相手を飛ばす
        if (collision.rigidbody != null)
        {
            collision.rigidbody.AddForce(transform.forward * force);
        }
    }
}
