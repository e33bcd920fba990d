/*
 * Steers the parent object's NavMeshAgent from a child trigger. A "Player" entering the trigger
 * sends the agent to a point away from the player, and leaving sends it back to First_target.
 */
using UnityEngine;
using UnityEngine.AI;

//敵読み込み　敵へ誘導
public class Chase_Enemy_T : MonoBehaviour
{
    public GameObject First_target;
    private GameObject target;
    private NavMeshAgent agent;
    private Vector3 offset;                                 	//プレイヤーと敵との距離
    public GameObject Parent;        //親オブジェクト

    void Start()
    {
        Parent = transform.parent.gameObject;               //親取得
        // The agent belongs to the parent, so this child's trigger volume moves the whole parent.
        agent = Parent.GetComponent<NavMeshAgent>();            //NavMeshAgentを敵追従
    }
    void OnTriggerEnter(Collider other)   //プレイヤー検知
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            offset = this.transform.position - target.transform.position;
            // The offset is measured from this child: self (0,0,0) and player (2,0,1) give
            // destination (-4,0,-2).
            agent.destination = transform.position + offset * 2;
        }
    }
    void OnTriggerExit(Collider other)   //プレイヤー検知解除
    {
        if (other.CompareTag("Player"))
        {
            agent.destination = First_target.transform.position;
        }
    }
}
