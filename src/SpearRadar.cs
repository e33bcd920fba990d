/*
 * Turns the root object to face an object named BOSS_C when it enters this trigger.
 */
using UnityEngine;

public class SpearRadar : MonoBehaviour
{
    public GameObject target;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "BOSS_C")
        {
            target = other.gameObject;
            transform.root.LookAt(target.transform.position);
        }
    }

  
}
