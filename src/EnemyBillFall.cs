/*
 * Keeps an object and a linked Enemy body still until shells have hit it enough times, then lets
 * both fall. Start sets this body's center of mass and turns gravity off on both bodies. Each
 * Shell or EnemyShell hit plays kan and spends one point of objectHP. A hit that arrives at zero
 * clears all constraints, turns gravity back on for both bodies and disables this BoxCollider. It
 * then removes this object ten seconds later.
 */
using UnityEngine;

public class EnemyBillFall : MonoBehaviour
{
    public AudioClip kan;
    public AudioSource Source;
    public int objectHP;
    public float force;
    public GameObject Enemy;
    /// <summary>
    /// Assigned to rb.centerOfMass in Start; the default puts it 0.2 units below the object's
    /// origin on the local y axis.
    /// </summary>
    public Vector3 center = new Vector3(0, -0.2f, 0);
    Rigidbody rb;
    Rigidbody E_rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = center;
        gameObject.GetComponent<Rigidbody>().useGravity = false;

        E_rb = Enemy.GetComponent<Rigidbody>();
        E_rb.useGravity = false;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Shell")
        {
            Source.PlayOneShot(kan);
            // Hits count down before the fall branch is reached. With objectHP 2, the first two
            // hits bring it to 0, and only the third hit frees the bodies, so the fall comes on
            // hit objectHP + 1.
            if (objectHP > 0)
            {
                objectHP--;
            }
            else
            {
                rb.constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<BoxCollider>().enabled = false;

                E_rb.constraints = RigidbodyConstraints.None;
                E_rb.useGravity = true;

                if (other.relativeVelocity.magnitude > 45f)
                {
                    //衝突したオブジェクトにタグ（Enemy）がついている場合
                    if (other.gameObject.tag == "Enemy")
                    {
                        //プレイヤーオブジェクトにControllerを適用したら動かない
                        other.rigidbody.AddForce(transform.forward * force);
                    }
                    //衝突したオブジェクトにタグ（Player）がついている場合
                    if (other.gameObject.tag == "Player")
                    {
                        //プレイヤーオブジェクトにControllerを適用したら動かない
                        other.rigidbody.AddForce(transform.forward * force);
                    }
                }
                // The ten-second delay leaves the freed object in the scene while it falls before
                // it is removed.
                Destroy(gameObject, 10f);
            }
        }

        if (other.gameObject.tag == "EnemyShell")
        {
            Source.PlayOneShot(kan);
            if (objectHP > 0)
            {
                objectHP--;
            }
            else
            {
                rb.constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<BoxCollider>().enabled = false;

                E_rb.constraints = RigidbodyConstraints.None;
                E_rb.useGravity = true;

                // Unlike the Shell branch, this push is applied whatever the impact speed, along
                // this object's forward axis.
                other.rigidbody.AddForce(transform.forward * force);

                Destroy(gameObject, 10f);
            }
        }
    }
}
