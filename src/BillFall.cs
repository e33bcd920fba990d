/*
 * A breakable prop that stays weightless until shells hit it. Each hit by a "Shell" or
 * "EnemyShell" object plays kan and uses up one objectHP. The first hit after objectHP reaches
 * zero unlocks its constraints and turns on gravity so it falls, and the prop is destroyed ten
 * seconds later.
 */
using UnityEngine;

public class BillFall : MonoBehaviour
{
	public AudioClip kan;
	public AudioSource Source;
    public int objectHP;
    public float force;
	private Rigidbody rb;
    public Vector3 center = new Vector3(0, -0.2f, 0);

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();  //CenterOfMassを使用するRigidbodyを認識
        rb.centerOfMass = center;  //Rigidbodyの重心を中心から(0, -0.2, 0)の場所に変更
        GetComponent<Rigidbody>().useGravity = false;
    }

    void OnCollisionEnter(Collision other)
    {

		if (other.gameObject.tag == "Shell")
		{
			Source.PlayOneShot(kan);
			// With objectHP 2, the first two hits bring it to 0 and the third one topples it, so
			// it takes objectHP + 1 hits.
			if (objectHP > 0)
			{
				objectHP--;
			}
			else
			{
                rb.constraints = RigidbodyConstraints.None;
                GetComponent<Rigidbody>().useGravity = true;
				if (other.relativeVelocity.magnitude>45f) {
				if (other.gameObject.tag == "Enemy")
				{
					other.rigidbody.AddForce(transform.forward * force);
				}
				if (other.gameObject.tag == "Player")
				{
					other.rigidbody.AddForce(transform.forward * force);
				}
			}
				Destroy(gameObject, 10f);
			}
		}
		if (other.gameObject.tag == "EnemyShell")
		{
			Source.PlayOneShot(kan);
			if (objectHP > 0)
			{
				objectHP--;
			}
			else
			{
				rb.constraints = RigidbodyConstraints.None;
				GetComponent<Rigidbody>().useGravity = true;
					// The shell that broke the prop is pushed along the prop's forward axis.
					other.rigidbody.AddForce(transform.forward * force);
				Destroy(gameObject, 10f);
			}
		}

    }
}
