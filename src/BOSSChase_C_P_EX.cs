/*
 * Turns the parent's NavMesh agent into a fast charger while a Player collider is inside this
 * trigger, and back into a slow chaser when it leaves. It also pushes Player or Object rigidbodies
 * that touch it. Start must run before any trigger event, because it fetches the agent from
 * Parent.
 */
using UnityEngine;
using UnityEngine.AI;

public class BOSSChase_C_P_EX : MonoBehaviour
{
    public GameObject Parent;
    public GameObject target;
    public float force;
    public bool Charge;
    public GameObject effectPrefab;
    public NavMeshAgent agent;

    // Start is called before the first frame update
    void Start()
    {
        agent = Parent.GetComponent<NavMeshAgent>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            // The destination is set only once, on entry, so the charge heads for where the player
            // stood at that moment.
            agent.destination = target.transform.position;
            // PlayerHealth_EX takes a life only for contacts tagged EnemyShell, so this retag
            // makes the parent harmful only during the charge.
            Parent.gameObject.tag = "EnemyShell";
            agent.speed = 300f;
            agent.acceleration = 200f;
            agent.angularSpeed = 10f;

            GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);

        Destroy(effect, 1f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Parent.gameObject.tag = "Enemy";
            agent.speed = 5f;
            agent.acceleration = 20f;
            agent.angularSpeed = 100f;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody != null)
        {
            if (collision.gameObject.tag == "Player" ||collision.gameObject.tag == "Object" )
            collision.rigidbody.AddForce(transform.forward * force);
        }
    }


}
