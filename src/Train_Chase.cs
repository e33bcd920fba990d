/*
 * Patrols a NavMesh agent through the points array in order, wrapping back to the first. Start
 * hides three soldier objects and sends the agent to the first point. Update picks the next point
 * once the path is computed and the agent is within 0.5 units of its goal.
 */
using UnityEngine;

public class Train_Chase : MonoBehaviour
{
    public Transform[] points;
    private int destPoint = 0;
    UnityEngine.AI.NavMeshAgent agent;
    public GameObject E_Soldier;
    public GameObject E_Soldier2;
    public GameObject E_Soldier3;
    public AudioClip Bell;
    public AudioSource Source;
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        E_Soldier.SetActive(false);
        E_Soldier2.SetActive(false);
        E_Soldier3.SetActive(false);

        GotoNextPoint();
    }


    void GotoNextPoint()
    {
        // 目的地が設定されていない場合、何もしません。
        if (points.Length == 0)
            return;

        // destPoint is the index about to be targeted, so this runs when the agent heads for
        // points[4]. That needs at least five points, and it repeats on every lap.
        if (destPoint == 4)
        {
            E_Soldier.SetActive(true);
            E_Soldier2.SetActive(true);
            E_Soldier3.SetActive(true);
            Source.PlayOneShot(Bell);
        }

        //巡回先を向く
        transform.LookAt(points[destPoint].position);

        // 次の巡回先を設定します。
        agent.destination = points[destPoint].position;
        // With five points the index goes 0, 1, 2, 3, 4 and then wraps to 0.
        destPoint = (destPoint + 1) % points.Length;//「%」は余りを求める演算子「剰余」
    }


    void Update()
    {
        // エージェントが現在設定された目的地に近づいたら、
        //　次の目的地を選択します。
        if (!agent.pathPending && agent.remainingDistance < 0.5f)
        {
            GotoNextPoint();
        }
    }
}
