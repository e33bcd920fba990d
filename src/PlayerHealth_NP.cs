/*
 * Counts down a tank's life on hits, flashes its body and turret red, and leads to the PLANS scene
 * when life reaches 0. OnCollisionEnter sorts each contact by the other object's tag.
 * DamageCoroutine gives the half-second tint, and the Damage flag keeps a second copy from
 * starting while one runs. Start takes the tinted objects from PlayerController_NP on Player1_NP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each qualifying hit takes one life. At 0, the tank explodes, and once the blast has had its time
/// the game loads PLANS.
/// </summary>
public class PlayerHealth_NP : MonoBehaviour
{
	//爆発
	public GameObject effectPrefab1;
	public GameObject effectPrefab2;

	public AudioClip bomb1;
	public AudioClip kan;

	public AudioSource Source;



	//体力についての変数
	public int life;
	
	private Renderer _renderer;

	public GameObject TankBody;
	public GameObject TurretBody;
	public GameObject Gun;

	public bool Damage;

    public GameObject TankBody1;
    public GameObject Turret1;
    public Transform Player1_NP; //親のオブジェクト

    // Use this for initialization
    void Start () 
	{
		Source = GetComponent<AudioSource>();

		Damage = false; // 被ダメージ時に興行を解除するためのもの

        // These replace any Inspector values, and DamageCoroutine needs both to be set before the
        // first hit.
        PlayerController_NP CompOb =  Player1_NP.GetComponent<PlayerController_NP>();
        TurretBody =  CompOb.Turret_Body_NP;// 親の部分品砲台
        TankBody = CompOb.Tank_Body_NP;
	}
	
	void OnCollisionEnter(Collision other) 
	{
		// A Shell contact only vibrates; it costs no life.
		if(other.gameObject.tag == "Shell"){
			Vibration.Vibrate(500);

		}

		if (other.gameObject.tag == "EnemyShell") 
		{
			// Life drops before the checks below, so with life 1 this hit gives 0 and takes the
			// death branch. Later hits go below 0 and match neither branch, so death runs once.
			life--;
			if (!Damage) 
			{
				StartCoroutine (DamageCoroutine ());
			}
			Source.PlayOneShot(kan);
			Vibration.Vibrate(500);

            if (life > 0){ //体力残っていたら
			GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
			Destroy(effect, 2f);
            } else if (life == 0) { //残り体力0
				
				Source.PlayOneShot(bomb1);
				GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
				Destroy(effect, 2f);
				
				//ここから爆発の記述
				Invoke("LoadPLANS", bomb1.length);
			}
		}
		// The Object, Player and Enemy checks all sit inside this test, so contact with them costs
		// life only above a relative speed of 60. EnemyShell hits count at any speed.
		if(other.relativeVelocity.magnitude > 60f){
		if (other.gameObject.tag == "Object") 
		{
			life--;
			if (!Damage) 
			{
				StartCoroutine (DamageCoroutine ());
            }
			Source.PlayOneShot(kan);
            if (life > 0){ 
			GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
			Destroy(effect, 2f);
			}else if (life == 0){
			GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
			Destroy(effect, 2f);

			Source.PlayOneShot(bomb1);
			// Object and Player deaths load PLANS after a fixed 0.5 s; EnemyShell and Enemy deaths
			// wait bomb1.length.
			Invoke("LoadPLANS", 0.5f);
			}
		}
		if (other.gameObject.tag == "Player") 
		{
			life--;
			if (!Damage) 
			{
				StartCoroutine (DamageCoroutine ());
            }
			Source.PlayOneShot(kan);
            if (life > 0) { 
            	GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
				Destroy(effect, 2f);
			}else if (life == 0){
			GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
			Destroy(effect, 2f);

			Source.PlayOneShot(bomb1);
			Invoke("LoadPLANS", 0.5f);
			}
		}

		if (other.gameObject.tag == "Enemy") 
		{
			life--;
			if (!Damage) 
			{
				StartCoroutine (DamageCoroutine ());
            }
			Source.PlayOneShot(kan);
            if (life > 0){ 
			GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
			Destroy(effect, 2f);
            }else if (life == 0){
			GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
			Destroy(effect, 2f);

			Source.PlayOneShot(bomb1);
			Invoke("LoadPLANS", bomb1.length);
			}
		}
		}
	}

	void LoadPLANS(){
		// The tank is hidden first, so it no longer shows or collides while the scene load is set
		// off.
		this.gameObject.SetActive(false);
		UnityEngine.SceneManagement.SceneManager.LoadScene("PLANS");
	}

	private IEnumerator DamageCoroutine(){
				Renderer TankBody_r = TankBody.GetComponent<Renderer>();
				Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
				// Reading renderer.material gives this renderer its own material instance. These
				// copies hold the colours from before the tint so they can be put back.
				Material originalTankBody = new Material(TankBody_r.material);
				Material originalTurretBody = new Material(TurretBody_r.material);


				TankBody_r.material.EnableKeyword ("_Color");
				TurretBody_r.material.EnableKeyword ("_Color");
				TankBody_r.material.SetColor ("_Color", new Color (1f, 0f, 0f));
				TurretBody_r.material.SetColor ("_Color", new Color (1f, 0f, 0f));
      		 	// The coroutine runs up to its first yield at once, so Damage is already true when
      		 	// OnCollisionEnter returns.
      		 	Damage = true; 

				yield return new WaitForSeconds (0.5f);

				// After 0.5 s the red instances are destroyed and the saved copies are put back in
				// their place.
				Destroy (TankBody_r.material);
				Destroy (TurretBody_r.material);
				TankBody_r.material = originalTankBody;
				TurretBody_r.material = originalTurretBody;


        		Damage = false;
	}

}
