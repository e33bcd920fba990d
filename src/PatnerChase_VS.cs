using UnityEngine;
using UnityEngine.AI;

public class PatnerChase_VS : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject target1;
    public GameObject target2;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed objects test false in Unity, so the chase switches to target2 once target1 is
        // gone.
        if (target1)
        {
            // Set every frame so the path follows a moving target.
            agent.destination = target1.transform.position;
        }
        else
        {
            agent.destination = target2.transform.position;
        }
    }
}
