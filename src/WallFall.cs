/*
 * Holds a wall in place with its collider and gravity off until DestroyMessage turns both on and
 * shows the fire effect. The wall then falls around its shifted center of mass. Hits from Shell-
 * or EnemyShell-tagged objects play a sound and schedule removal after 20 seconds.
 */
using UnityEngine;

public class WallFall : MonoBehaviour
{
    GameObject effect;
    public Vector3 center = new Vector3(0, -0.2f, 0);
    private Rigidbody rb;
    public Vector3 Shott_Pos;
    public GameObject Effect_Fire;
    public AudioClip kan;
    public AudioSource Source;


    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = center;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<Rigidbody>().useGravity = false;
        Effect_Fire.SetActive(false);
    }

    void DestroyMessage()
    {
   

        GetComponent<BoxCollider>().enabled = true;
        GetComponent<Rigidbody>().useGravity = true;
        Effect_Fire.SetActive(true);
    }
    void Update()
    {
        // Draws the center of mass, rotated with the wall, as a scene-view debug line.
        Debug.DrawLine(transform.position, transform.position + transform.rotation * center);
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Shell")
        {
            Source.PlayOneShot(kan);

            Destroy(gameObject, 20f);
        }
        if (other.gameObject.tag == "EnemyShell")
        {
            Source.PlayOneShot(kan);

            Destroy(gameObject, 20f);
        }

    }
}
