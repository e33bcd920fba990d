/*
 * Turns the parent to face any Player-tagged collider while it stays inside this trigger.
 */
using UnityEngine;

public class Radar : MonoBehaviour
{
GameObject target;


void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            transform.parent.LookAt(target.transform.position);

        }
    }
}
