using UnityEngine;
 
 
public class Radar_O : MonoBehaviour{
 
	public Transform target;
 
	/// <summary>
	/// While an "Object"-tagged collider stays in this trigger, the whole hierarchy's root turns to
	/// face target.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (other.CompareTag("Object")) {
		transform.root.LookAt (target);
		}
	}
}
