//雲追尾
using UnityEngine;
public class Radar_Cloud : MonoBehaviour
{

    private GameObject target;



    /// <summary>
    /// While the Player-tagged collider stays in this trigger, the parent turns to face the first
    /// Player-tagged object found in the scene, which need not be the collider itself.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {


        //オブジェクトがPlayerに入った
        if (other.CompareTag("Player"))
        {
            target = GameObject.FindWithTag("Player");
            // 対象に自身を向ける
            transform.parent.LookAt(target.transform.position);

        }
    }
}
