/*
 * Turns the hierarchy root to face target whenever an "Object"-tagged collider enters or leaves
 * this trigger.
 */
using UnityEngine;

public class Radar_O_InOut : MonoBehaviour
{

	public Transform target;

	void OnTriggerEnter (Collider other)
	{

		if (other.CompareTag("Object")) {
			transform.root.LookAt (target);
		}

	}

	void OnTriggerExit (Collider other)
	{

		if (other.CompareTag("Object")) {
			transform.root.LookAt (target);
		}

	}
}
