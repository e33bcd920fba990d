/*
 * Sends a NavMesh agent to First_target at start with three soldier objects hidden. It shows all
 * three when the agent enters a trigger tagged DestPoint. Nothing here gives the agent a later
 * destination.
 */
using UnityEngine;

public class PatnerChase_Ship : MonoBehaviour
{
    public GameObject First_target;
    UnityEngine.AI.NavMeshAgent agent;
    public GameObject Soldier;
    public GameObject Soldier2;
    public GameObject Soldier3;

    // Start is called before the first frame update
    void Start()
    {
        Soldier.SetActive(false);
        Soldier2.SetActive(false);
        Soldier3.SetActive(false);

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        agent.destination = First_target.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "DestPoint")
        {
            Soldier.SetActive(true);
            Soldier2.SetActive(true);
            Soldier3.SetActive(true);
        }
    }
}
