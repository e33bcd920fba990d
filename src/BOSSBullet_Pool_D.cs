/*
 * Pushes any rigidbody it collides with along this object's forward axis, scaled by force.
 */
using UnityEngine;

public class BOSSBullet_Pool_D : MonoBehaviour
{
	public float force;

	void OnCollisionEnter(Collision collision) {
		if (collision.rigidbody != null) {
			collision.rigidbody.AddForce(transform.forward*force);  //force : N
		}
	}
}
