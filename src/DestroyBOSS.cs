/*
 * Handles the boss's health, hit flash and death. Start hides the win label and turns off the part
 * colliders, then after BOSS_wait seconds moves the boss to (0, BOSS_POS_Y, BOSS_POS_Z). Shell
 * hits, or impacts from "Object"/"Enemy" bodies, each cost one HP unless a flash is running. At
 * zero HP, or on touching "DEAD", DeadCoroutine breaks the tank apart, messages the score, camera
 * and pause objects, and deactivates the boss.
 */
using UnityEngine;
using System.Collections;
 
public class DestroyBOSS : MonoBehaviour {
 
	public GameObject effectPrefab;
	public GameObject effectPrefab2;
	public GameObject ShottShell;
	public AudioClip bomb2; 
	public AudioSource Source2;
	public AudioSource Source;
    public AudioClip kan; 
	public AudioClip pan; 
	public AudioClip ChargeUp; 
	private Renderer _renderer;
	public GameObject TankBody;
	public GameObject TurretBody;
	public GameObject Gun;
	private Rigidbody rb_Ta;
	private Rigidbody rb_Tu;
	private Rigidbody rb_Gu;
	public bool Damage;
	public int objectHP; // HP
		public bool BOSS_live;
		public int BOSS_wait;
		public GameObject M_Camera;
		public GameObject WinLabel;
		public int BOSS_POS_Z;
		public int BOSS_POS_Y;
		public GameObject Dead_Plane;
		public GameObject Score;
		public bool Charge;
		public GameObject PAUSE;
 
	// Use this for initialization
	void Start () {
			Source = GetComponent<AudioSource>();
			Damage = false;
			BOSS_live = true;
			WinLabel.SetActive(false);
			// The part colliders stay off while the boss is whole; DeadCoroutine turns them on
			// when the parts come loose.
			TankBody.GetComponent<BoxCollider> ().enabled = false;
			TurretBody.GetComponent<BoxCollider> ().enabled = false;
			Gun.GetComponent<BoxCollider> ().enabled = false;
			rb_Ta =TankBody.GetComponent<Rigidbody>();
			rb_Tu =TurretBody.GetComponent<Rigidbody>();
			rb_Gu =Gun.GetComponent<Rigidbody>();
			IEnumerator BOSSw = BOSSwait();
			StartCoroutine (BOSSw);
		}
		IEnumerator BOSSwait () {
		yield return new WaitForSeconds(BOSS_wait);
		gameObject.transform.position = new Vector3(0.0f, BOSS_POS_Y, BOSS_POS_Z);

	}
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "Shell") {
			Source.PlayOneShot (kan);
			// Damage is a short invulnerability window set by DamageCoroutine for 0.5 s; a hit
			// during it plays the sound but costs no HP.
			if (!Damage){
			objectHP--; // HPをへらす
				GameObject sakan = Instantiate(effectPrefab, transform.position, Quaternion.identity) as GameObject; // エフェクト
				Destroy(sakan, 2);
				IEnumerator damage = DamageCoroutine();
				StartCoroutine (damage);
			}
		}
		// Impacts from "Object" and "Enemy" bodies count only above a relative speed of 60, while
		// "Shell" hits count at any speed.
		if (other.relativeVelocity.magnitude>60) {
			if (other.gameObject.tag == "Object") {
				Source.PlayOneShot (kan);
				if (!Damage){
					objectHP--; // HPをへらす
					GameObject sakan = Instantiate(effectPrefab, transform.position, Quaternion.identity) as GameObject; // エフェクト
					Destroy(sakan, 2);
					IEnumerator damage = DamageCoroutine();
					StartCoroutine (damage);

				}
			}
			if (other.gameObject.tag == "Enemy") {
				Source.PlayOneShot (kan);
				if (!Damage){
					objectHP--; // HPをへらす
					GameObject sakan = Instantiate(effectPrefab, transform.position, Quaternion.identity) as GameObject; // エフェクト
					Destroy(sakan, 2);
					IEnumerator damage = DamageCoroutine();
					StartCoroutine (damage);
				}
			}
		}
		if (objectHP <= 0) { // HPが 0 になったら破壊
			GameObject boom = Instantiate(effectPrefab2, transform.position, Quaternion.identity) as GameObject; // エフェクト
			Destroy(boom, 2);
			Source2.PlayOneShot (bomb2);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			BOSS_live = false;
			IEnumerator Dead_C = DeadCoroutine();
			StartCoroutine (Dead_C);
		}else {
			// The charge-up sound plays when a collision leaves HP at exactly 10 while Charge is
			// false; setting Charge stops it repeating.
			if (objectHP == 10 && Charge == false) {
				Source2.PlayOneShot (ChargeUp);
				Charge = true;
			}
		}

		// A "DEAD" contact forces HP to zero and starts death without the explosion effect, bomb
		// sound or velocity reset.
		if (other.gameObject.tag == "DEAD") { // デッドプレーン
			objectHP = 0;
			IEnumerator Dead_C = DeadCoroutine();
			StartCoroutine (Dead_C);

		}
	}
	/// <summary>
	/// All steps before the yield run at once: the parts become non-kinematic, unconstrained and
	/// collidable so they scatter, and the boss collider turns off. The score object receives a
	/// ComboScore of 0. One second later the pause object gets "NEXTMessage" and the boss is
	/// deactivated.
	/// </summary>
	IEnumerator DeadCoroutine () {
		Source2.PlayOneShot (pan);
		rb_Ta.isKinematic = false;
		rb_Tu.isKinematic = false;
		rb_Gu.isKinematic = false;
		TankBody.GetComponent<BoxCollider> ().enabled = true;
		TurretBody.GetComponent<BoxCollider> ().enabled = true;
		Gun.GetComponent<BoxCollider> ().enabled = true;
		rb_Ta.constraints = RigidbodyConstraints.None;
		rb_Tu.constraints = RigidbodyConstraints.None;
		rb_Gu.constraints = RigidbodyConstraints.None;
		GetComponent<BoxCollider>().enabled = false;
		int ComboScore = 0;
		Score.SendMessage ("BOSSDeadMessage", ComboScore);
		M_Camera.SendMessage ("BOSSDeadMessage");
		WinLabel.SetActive(true);
		yield return new WaitForSeconds(1);
		PAUSE.SendMessage ("NEXTMessage");
		gameObject.SetActive(false); // 自身を非アクティブ化
	}
	/// <summary>
	/// Copies the three parts' materials, then tints the parts red for 0.5 s. Afterwards it
	/// destroys the red instances and puts the copies back.
	/// </summary>
	IEnumerator DamageCoroutine () {
		var renderer = TankBody.GetComponent<Renderer> ();
		var renderer2 = TurretBody.GetComponent<Renderer> ();
		var renderer3 = Gun.GetComponent<Renderer> ();
		var original = new Material (renderer.material);
		var original2 = new Material (renderer2.material);
		var original3 = new Material (renderer3.material);
		renderer.material.EnableKeyword ("_Color");
		renderer2.material.EnableKeyword ("_Color");
		renderer3.material.EnableKeyword ("_Color");
		renderer.material.SetColor ("_Color", new Color (1f, 0f, 0f));
		renderer2.material.SetColor ("_Color", new Color (1f, 0f, 0f));
		renderer3.material.SetColor ("_Color", new Color (1f, 0f, 0f));
		Damage = true;
		yield return new WaitForSeconds (0.5f);
		Destroy (renderer.material);
		Destroy (renderer2.material);
		Destroy (renderer3.material);
		renderer.material = original;
		renderer2.material = original2;
		renderer3.material = original3;
		Damage = false;
	}
}
