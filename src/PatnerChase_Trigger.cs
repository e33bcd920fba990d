/*
 * Steers this object's NavMeshAgent toward Enemy-tagged colliders as they enter or leave its
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class PatnerChase_Trigger : MonoBehaviour
{
    GameObject target = null;
    NavMeshAgent agent;
    void Start()
    {
        agent = gameObject.GetComponent<NavMeshAgent>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            // The destination is a one-time snapshot of the enemy's position; later enemy movement
            // is not followed.
            agent.destination = target.transform.position;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            // On exit, the agent heads to the point where the enemy left the trigger.
            agent.destination = target.transform.position;
        }
    }
}
