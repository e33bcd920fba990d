/*
 * Counts down player 1's life on hits, flashes the tank red, and ends the round when life reaches
 * 0. OnCollisionEnter sorts contacts by tag and calls two coroutines. DamageCoroutine gives the
 * half-second tint, guarded by Damage. DeadCoroutine shows WinLabel1 for 3 s and then loads
 * PLANS_VS. Start hides the label and takes the body and turret objects from PlayerController_VS
 * on Player1_VS, while Gun comes only from the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each qualifying hit takes one life. At 0, the tank stops, shows the result for 3
/// seconds, then PLANS_VS loads.
/// </summary>
public class PlayerHealth_VS : MonoBehaviour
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
	public Transform Player1_VS;
	/// <summary>
	/// Turned false only in DeadCoroutine, just before this object is deactivated.
	/// </summary>
	public bool Player1_SetActive;

	//勝敗表示
	public GameObject WinLabel1;

	// Use this for initialization
	void Start () 
	{
		Source = GetComponent<AudioSource>();

		Damage = false; // 被ダメージ時に興行を解除するためのもの
		// The result label must be a scene object so it can be hidden here and shown on death.
		Player1_SetActive = true;

		//勝敗を非表示
		WinLabel1.SetActive(false);

		PlayerController_VS CompOb =  Player1_VS.GetComponent<PlayerController_VS>();
		 TurretBody = CompOb.Turret_Body_VS;// 親の部分品砲台
		TankBody = CompOb.Tank_Body_VS;
	}
	
	void OnCollisionEnter(Collision other) 
	{
		if(other.gameObject.tag == "Shell"){
			Vibration.Vibrate(500);
		}

		// EnemyShell is the only tag that costs life at any speed, and the only damaging one that
		// also vibrates.
		if (other.gameObject.tag == "EnemyShell") 
		{
			// With life 3, three EnemyShell hits give 2, 1 and 0, and only the third reaches the
			// death branch. A fourth gives -1 and matches neither branch.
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
				GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				// Only the hit that brings life to 0 starts this coroutine, so hits during those 3
				// seconds start no second one.
				StartCoroutine (DeadCoroutine());
			}
		}
		// The Object, Player and Enemy checks all sit inside this test, so a slow bump with them,
		// such as a relative speed of 50, costs nothing.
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

				// Only the current velocity is cleared; nothing here holds the body still during
				// the 3 s wait.
				GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				StartCoroutine (DeadCoroutine());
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
				GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				StartCoroutine (DeadCoroutine());
			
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
				GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				StartCoroutine (DeadCoroutine());
			}
		}
		}
	}

	//爆破
	private IEnumerator DeadCoroutine(){
				//勝敗を表示
				WinLabel1.SetActive(true);
				//勝利表示のためのスリープ
				yield return new WaitForSeconds (3f);

				//sceneチェンジをここでするようにする
				Player1_SetActive = false;
				// Deactivating this object stops its coroutines at their next yield. None follows
				// here, so LoadScene below still runs.
				this.gameObject.SetActive(false);
        		UnityEngine.SceneManagement.SceneManager.LoadScene("PLANS_VS");
	}

	private IEnumerator DamageCoroutine(){
				Renderer TankBody_r = TankBody.GetComponent<Renderer>();
				Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
				// Unlike the body and turret, Gun is never filled in by Start, so it must be
				// assigned in the Inspector before any hit.
				Renderer Gun_r = Gun.GetComponent<Renderer>();
				Material originalTankBody = new Material(TankBody_r.material);
				Material originalTurretBody = new Material(TurretBody_r.material);
				Material originalGun = new Material(Gun_r.material);

				// テクスチャの色を操作
				TankBody_r.material.EnableKeyword ("_Color");
				TurretBody_r.material.EnableKeyword ("_Color");
				Gun_r.material.EnableKeyword ("_Color");
				TankBody_r.material.SetColor ("_Color", new Color (1f, 0f, 0f));
				TurretBody_r.material.SetColor ("_Color", new Color (1f, 0f, 0f));
				Gun_r.material.SetColor ("_Color", new Color (1f, 0f, 0f));
          		 // Damage turns true before the first yield, so a hit in the next 0.5 s skips a
          		 // new tint but still loses life.
          		 Damage = true; 

				yield return new WaitForSeconds (0.5f);

				Destroy (TankBody_r.material);
				Destroy (TurretBody_r.material);
				Destroy (Gun_r.material);
				// 色を元に戻す
				TankBody_r.material = originalTankBody;
				// Each renderer gets back the copy made before tinting, and the red instance has
				// just been destroyed.
				TurretBody_r.material = originalTurretBody;
				Gun_r.material = originalGun;


        // Damage clears only after the colours are back, so the next hit can tint again.
        Damage = false;
	}

}
