/*
 * Sends a NavMesh agent to points[0], then to points[1] and points[2] as it enters triggers named
 * DestPoint_0 and DestPoint_1. Because of those two targets, points needs at least three entries.
 */
using UnityEngine;

public class Train_Chase2 : MonoBehaviour
{
    public Transform[] points;
    private int destPoint = 0;
    UnityEngine.AI.NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // With autoBraking off, the agent does not slow down as it nears a destination.
        agent.autoBraking = false;
        agent.destination = points[0].position;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "DestPoint_0")
        {
            agent.destination = points[1].position;
        }
        else if(other.gameObject.name == "DestPoint_1")
        {
            agent.destination = points[2].position;
        }
    }
}
