/*
 * Keeps a projectile inert, with no collider or gravity, until hogehogeMessage runs, which enables
 * both and tags it Shell.
 */
using UnityEngine;

public class Chimney_Shott : MonoBehaviour
{
    private Rigidbody m_Rigidbody;
    public float force;

    void Start()
    {
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<Rigidbody>().useGravity = false;
    }
    void hogehogeMessage()
    {
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<Rigidbody>().useGravity = true;
        gameObject.tag = "Shell";
    }
    void OnCollisionEnter(Collision other)
    {
        // Only impacts faster than 30 units/s with a Rigidbody push the struck body along this
        // object's forward.
        if (other.relativeVelocity.magnitude > 30 && other.rigidbody != null)
        {
            other.rigidbody.AddForce(transform.forward * force);
        }
    } 
}
