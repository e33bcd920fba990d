/*
 * Starts with its BoxCollider and gravity off; a hogehogeMessage call turns both on so it drops.
 * Once active, collisions above a relative speed of 60 push the other rigidbody along this
 * object's forward axis.
 */
using UnityEngine;

public class PYRAMID_Shott : MonoBehaviour
{
	private Rigidbody m_Rigidbody ;	// 物理演算
	public float force;					// 力加える係数
		
		
		// Use this for initialization
		void Start () {
		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<Rigidbody> ().useGravity = false;
	}
	
	void hogehogeMessage() {
		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<Rigidbody> ().useGravity = true;
	}
		
		void OnCollisionEnter(Collision other) {
		if (other.rigidbody != null) {
			if (other.relativeVelocity.magnitude > 60){
				other.rigidbody.AddForce(transform.forward*force);  //force : N
			}
		}
	}

}
