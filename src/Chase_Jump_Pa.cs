/*
 * Leaves the NavMesh agent disabled until the object first touches Ground-tagged geometry. After
 * that, it heads for an Enemy-tagged collider's position each time one enters or exits the
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_Jump_Pa : MonoBehaviour
{
    public GameObject target;
    NavMeshAgent agent;

    bool Jump_On;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = false;
        Jump_On = false;
    }
    private void OnCollisionEnter(Collision collision)
    {
        // The Jump_On flag stops repeat ground contacts from doing anything after the first.
        if (!Jump_On && collision.gameObject.tag == "Ground")
        {
            agent.enabled = true;
            Jump_On = true;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (agent.enabled && other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            agent.destination = target.transform.position;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (agent.enabled && other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            agent.destination = target.transform.position;
        }
    }

}
