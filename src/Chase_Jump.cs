/*
 * Keeps the NavMesh agent off until the first contact with a Ground-tagged object. From then on, a
 * Player-tagged collider entering or leaving the trigger sets the destination to its position at
 * that moment.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_Jump : MonoBehaviour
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
        // Jump_On makes this switch happen once, and later ground contacts are ignored.
        if (!Jump_On &&  collision.gameObject.tag == "Ground")
        {
            agent.enabled = true;
            Jump_On = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (agent.enabled && other.CompareTag("Player"))
        {
            target = other.gameObject;
            agent.destination = target.transform.position;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (agent.enabled && other.CompareTag("Player"))
        {
            target = other.gameObject;
            agent.destination = target.transform.position;

        }
    }

}
