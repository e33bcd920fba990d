using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Turns the whole hierarchy root toward Player1 while Player1 stays inside the trigger.
/// </summary>
public class Radar_Prefab : MonoBehaviour
{
    private GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        // Found once at start; if Player1 is absent no collider will ever match.
        target = GameObject.Find("Player1");
    }

    void OnTriggerStay(Collider other)
    {


        //オブジェクトがPlayerに入った
        if (other.gameObject == target)
        {
            // 対象に自身を向ける
            transform.root.LookAt(target.transform.position);
        }
    }
}
