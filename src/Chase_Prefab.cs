/*
 * Finds the object named Player1 at start and sets the agent's destination to its position every
 * frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_Prefab : MonoBehaviour
{
    public GameObject target;
    NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        target = GameObject.Find("Player1");

    }
    
    void Update()
    {
        agent.destination = target.transform.position;
    }
}
