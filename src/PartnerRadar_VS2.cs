/*
 * Turns the whole root object toward each collider tagged Enemy that stays inside this trigger;
 * other colliders are ignored.
 */
using UnityEngine;

public class PartnerRadar_VS2 : MonoBehaviour
{
    private GameObject target;

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
        }
    }
}
