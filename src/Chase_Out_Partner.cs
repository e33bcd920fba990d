/*
 * Steers the parent's NavMesh agent away from an Enemy-tagged collider that enters this trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_Out_Partner : MonoBehaviour
{
    GameObject target;
    NavMeshAgent agent;
    Vector3 offset;
    public GameObject Parent;
    void Start()
    {
        Parent = transform.parent.gameObject;
        agent = Parent.GetComponent<NavMeshAgent>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
      
          
            target = other.gameObject;
            offset = transform.position - target.transform.position;
            // The destination is this point plus twice the enemy-to-here vector. With the enemy at
            // (0, 0, -3) and this point at the origin, it becomes (0, 0, 6).
            agent.destination = transform.position + offset * 2 ;

        }
    }

}
