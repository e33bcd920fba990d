/*
 * Lets the player object found as Player1 charge at enemies with a lance. An Enemy in this trigger
 * sets Lock_On, and Update counts up to timeOut, spawning a warning effect on each frame of the
 * final half second, then arms Charge. While armed, an Enemy entering while the touchpad's Fire
 * flag is set retags the player Shell, raises the PlayerController limits, turns the root toward
 * the enemy and pushes the player at it. An Enemy leaving restarts the timer, and ChargeOff
 * restores everything three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerChase_C_P : MonoBehaviour
{
    public GameObject Player;
    public GameObject target;

    //AddForceで与える力
    public float force;

    public float Speed;
    public float Accel;

    private float Speed_O;
    private float Accel_O;
    private float Angular_O;

    public bool Charge;
    private bool Lock_On;
    public bool Fire;

    //発射位置のTransform
    private Transform muzzle;
    public float timeOut;
    private float timeElapsed;
    public GameObject effectPrefab;
    public GameObject effectPrefab_o;

    public GameObject Lance;

    public GameObject TouchPadObject;
    public UnityStandardAssets.CrossPlatformInput.TouchPad TouchpadScript;

    public int ChargeSpeed=10000;

	// Use this for initialization
	void Start ()
    {
        Player = GameObject.Find("Player1");

        Lock_On = false;

        Charge = false;

        Lance.SetActive(false);

        // These PlayerController values at Start are the ones ChargeOff restores after every
        // charge.
        PlayerController PlayerControllerScript = Player.GetComponent<PlayerController>();
        Speed_O = PlayerControllerScript.maxSpeed;
        Accel_O = PlayerControllerScript.force;
        Angular_O = PlayerControllerScript.maxAngularVelocity;

        TouchPadObject = GameObject.Find("TurnAndLookTouchpad");
        TouchpadScript = TouchPadObject.GetComponent<UnityStandardAssets.CrossPlatformInput.TouchPad>();
    }

    void OnTriggerEnter(Collider other)
    {

        if (Charge)
        {
            // Fire is read only at the moment an Enemy enters the trigger. Pressing it while an
            // enemy is already inside does nothing until another Enemy entry.
            Fire = TouchpadScript.Fire;
            //もし対象の敵だったら、かつ突進中だったら。。
            if (Fire)
            {
                if (other.CompareTag("Enemy"))
                {
                    //物理挙動からダメージを受け取るためにPlayerタグから変更
                    Player.gameObject.tag = "Shell";

                    PlayerController PlayerControllerScript = Player.GetComponent<PlayerController>();

                    PlayerControllerScript.maxSpeed=130;
                    PlayerControllerScript.force = 800;
                    PlayerControllerScript.maxAngularVelocity = 20;

                    target = other.gameObject;

                    //発射位置を取得
                    muzzle = PlayerControllerScript.muzzle;

                    Rigidbody PlayerRb = Player.GetComponent<Rigidbody>();

                    // LookAt runs before the push, so transform.forward is read after the root has
                    // turned toward the target.
                    transform.root.LookAt(target.transform.position);
                    // With ChargeSpeed 10000 and the default ForceMode.Force, this is a
                    // single-step push through the player's Rigidbody.
                    PlayerRb.AddForce(transform.forward * ChargeSpeed);

                    Lance.SetActive(true);
                }
            }
        }


        else if (other.CompareTag("Enemy"))
        {
            Lock_On = true;
        }
        
	}

    void Update()
    {
        if (Lock_On&&!Charge)
        {
            
            timeElapsed += Time.deltaTime;
            if (timeElapsed >= timeOut)
            {
                // Charge is never set back to false except by ChargeOff; timeElapsed restarts when
                // the enemy leaves, so each lock-on counts down again.
                Charge = true;
            }

            else if(timeElapsed>= timeOut-0.5f)
            {
                //エフェクトを付与して0.5秒で消滅
                GameObject effect2 = Instantiate(effectPrefab_o, Player.transform.position, Quaternion.identity);
                Destroy(effect2, 0.5f);
            }

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Lock_On = false;
            timeElapsed = 0;

            // ChargeOff runs only when an Enemy leaves during a charge; a charge armed with no
            // exit stays armed.
            if (Charge)
            {
                //coroutine で関数を動かす
                StartCoroutine(ChargeOff());
            }
        }
    }

    IEnumerator ChargeOff()
    {
        yield return new WaitForSeconds(3);

        //タグをPlayerに戻す
        Player.gameObject.tag = "Player";

        //パラメータを戻す
        PlayerController PlayerControllerScript = Player.GetComponent<PlayerController>();
        PlayerControllerScript.maxSpeed = Speed_O;
        PlayerControllerScript.force = Accel_O;
        PlayerControllerScript.maxAngularVelocity = Angular_O;

        Charge = false;

        Lance.SetActive(false);
    }

    /// <summary>
    /// Each Enemy or Object rigidbody hit while Charge is true is pushed along this object's
    /// forward direction, and an effect is spawned at the player's position.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        //弾とぶつかった時 且つ 突進中だったら
        if (Charge)
        {
            //当たってるか判定
            if (collision.rigidbody != null)
            {
        
                //EnemyもしくはProp（オブジェクト）に当たったら
                if (collision.gameObject.tag == "Enemy"|| collision.gameObject.tag == "Object")
                {
                    //ぶつかった相手を吹き飛ばす
                    collision.rigidbody.AddForce(transform.forward * force);

                //爆発エフェクトを付与
                GameObject effect = Instantiate(effectPrefab, Player.transform.position, Quaternion.identity);
                }
            }
        }
    }
}
