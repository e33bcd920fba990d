/*
 * Plays the firing clip on spawn and pushes any hit rigidbody forward. It survives two hits on
 * "Enemy"-tagged objects and is destroyed on the third; hits on other objects don't count.
 */
using UnityEngine;

public class BOSSPlayerBullet_D_L3 : MonoBehaviour
{
	public float force;
	public AudioSource Source;
	public AudioClip cannon1;
	private int ShellHP = 3;
		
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
			ShellHP--;
			if (ShellHP <= 0) {
				Destroy (gameObject);
			}
		}
	}
}
