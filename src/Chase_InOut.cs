/*
 * Sends the NavMesh agent to where a Player-tagged collider was when it entered or left this
 * trigger. The destination is set once per event, not tracked every frame. Start uses a target
 * assigned beforehand, if any.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_InOut : MonoBehaviour
{
    public GameObject target;
    NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        if (target != null)
        {
            agent.destination = target.transform.position;
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            agent.destination = target.transform.position;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            agent.destination = target.transform.position;
            
        }
    }

}
