/*
 * While any collider stays inside this trigger, turns the whole root object to face target1, or
 * target2 once target1 is gone or unset.
 */
using UnityEngine;

public class PartnerRadar_VS : MonoBehaviour
{
    public GameObject target1;
    public GameObject target2;

    void OnTriggerStay(Collider other)
    {
        if (target1)
        {
            transform.root.LookAt(target1.transform.position);
        }else
        {
            transform.root.LookAt(target2.transform.position);
        }
    }
}
