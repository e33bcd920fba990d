/*
 * Plays the firing clip on spawn and pushes any hit rigidbody along its own forward axis. It
 * destroys itself only on hitting an object tagged "Enemy"; other hits leave it in play.
 */
using UnityEngine;

public class BOSSPlayerBullet_D : MonoBehaviour
{
	public float speed;
	public float force;
	public AudioSource Source;
	public AudioClip cannon1;

	// Use this for initialization
	void Start () {
		Source = GetComponent<AudioSource>();
		Source.PlayOneShot (cannon1);
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.rigidbody != null) {
			collision.rigidbody.AddForce(transform.forward*force);  //force : N
		}

		if (collision.gameObject.tag == "Enemy")
		{
			Destroy(gameObject);
		}
	}

}
