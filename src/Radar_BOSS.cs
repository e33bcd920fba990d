/*
 * Turns this trigger's parent toward the nearer of two targets, picking target1 on a tie. This
 * happens on every physics step in which a Player-tagged collider stays inside the trigger.
 */
using UnityEngine;

public class Radar_BOSS : MonoBehaviour
{
    public GameObject target1;
    public GameObject target2;

    private float offset_distance1;
    private float offset_distance2;

    private void OnTriggerStay(Collider other)
    {
        offset_distance1 = Vector3.Distance(this.transform.position, target1.transform.position);
        offset_distance2 = Vector3.Distance(this.transform.position, target2.transform.position);

        if (other.CompareTag("Player"))
        {
            // Distances are measured from this trigger's position, not from the parent's.
            if (offset_distance1 <= offset_distance2)
            {
                transform.parent.LookAt(target1.transform.position);
            }
            else
            {
                transform.parent.LookAt(target2.transform.position);
            }
        }
    }
}
