/*
 * Turns the root object once to face a Player-tagged collider as it enters this trigger.
 */
using UnityEngine;

public class Radar_Enter : MonoBehaviour
{
    private GameObject target;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
        }
    }
}
