/*
 * Turns the hierarchy root toward target when that exact GameObject enters or leaves this trigger.
 * Other colliders are ignored, and target keeps the same object.
 */
using UnityEngine;

public class Radar_Target : MonoBehaviour {

    public GameObject target;

    void OnTriggerEnter(Collider other){

        if(other.gameObject == target) {
            target = other.gameObject;
			transform.root.LookAt (target.transform.position);
        }

    }

	void OnTriggerExit(Collider other){

        if(other.gameObject == target) {
            target = other.gameObject;
			transform.root.LookAt (target.transform.position);
        }

    }
}
