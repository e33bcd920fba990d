/*
 * Each frame, points this object's NavMeshAgent at the first of the four targets that still
 * exists, in priority order.
 */
using UnityEngine;

public class EnemyChase_O : MonoBehaviour
{
    public GameObject target1;

    public GameObject target2;

    public GameObject target3;

    public GameObject target4;

    UnityEngine.AI.NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    void Update()
    {
        // Destroyed targets test false, so the chase falls through to the next one; with none
        // left, the last destination is kept.
        if (target1)
        {
            agent.destination = target1.transform.position;
        }
        else if (target2)
        {
            agent.destination = target2.transform.position;
        }
        else if (target3)
        {
            agent.destination = target3.transform.position;
        }
        else if (target4)
        {
            agent.destination = target4.transform.position;
        }
    }
}
