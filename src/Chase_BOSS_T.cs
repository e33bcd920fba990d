/*
 * Drives a NavMeshAgent that stays off until the object first touches a collider tagged "Ground",
 * then sends it toward First_target. While a "Player" collider is inside this object's trigger,
 * the agent heads for a point on the far side from the player; when the player leaves, it heads
 * back to First_target.
 */
using UnityEngine;
using UnityEngine.AI;

public class Chase_BOSS_T : MonoBehaviour    //敵読み込み　敵へ誘導
{
    public GameObject First_target;
    private GameObject target;
    private NavMeshAgent agent;
    private Vector3 offset;													//プレイヤーと敵との距離
    private bool Jump_On;
    public GameObject Parent;        //親オブジェクト

    void Start()
    {
        // transform.parent is dereferenced, so the object must have a parent or Start throws a
        // NullReferenceException.
        Parent = transform.parent.gameObject;           //親取得
        agent = GetComponent<NavMeshAgent>();       //NavMeshAgentを敵追従
        agent.enabled = false;
        Jump_On        = false;
    }

    void OnCollisionEnter(Collision collision)   //プレイヤー衝突判定→ジャンプしたから検知 trueにする
    {
        // Jump_On latches after the first ground contact, so later landings neither re-enable the
        // agent nor reset its destination.
        if (!Jump_On&&collision.gameObject.tag == "Ground")
        {
            agent.enabled = true;
            Jump_On = true;
            agent.destination = First_target.transform.position;
        }
    }

    void OnTriggerEnter(Collider other)   //プレイヤー検知→ジャンプした時から
    {
        // Trigger contacts before the first landing are ignored because the agent is still
        // disabled.
        if (agent.enabled && other.CompareTag("Player"))
        {
            target = other.gameObject;
            offset = this.transform.position - target.transform.position;
            // offset points from the player to this object, so the destination is that gap doubled
            // beyond itself: self at (0,0,0) and player at (3,0,0) give offset (-3,0,0) and
            // destination (-6,0,0).
            agent.destination = transform.position + offset * 2;
        }
    }
    void OnTriggerExit(Collider other)   //プレイヤー検知解除
    {
        if (agent.enabled && other.CompareTag("Player"))
        {
            agent.destination = First_target.transform.position;
        }
    }
}
