/*
 * Moves the parent's NavMesh agent away from Enemy-tagged colliders that enter this trigger, and
 * back toward Leader once they leave. The agent is read from the immediate parent, so this object
 * must be a child.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_Partner : MonoBehaviour
{
    public GameObject Leader;
    GameObject target;
    NavMeshAgent agent;
    Vector3 offset;
    public GameObject Parent;

    // Start is called before the first frame update
    void Start()
    {
        Parent = transform.parent.gameObject;
        agent = Parent.GetComponent<NavMeshAgent>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            offset = transform.position - target.transform.position;
            // Example: with this object at (0,0,0) and the enemy at (2,0,0), offset is (-2,0,0)
            // and the destination is (-4,0,0).
            agent.destination = transform.position + (offset * 2);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        { agent.destination = Leader.transform.position; }
    }
}
