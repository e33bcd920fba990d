/*
 * Drives a partner's lance charge through its NavMeshAgent. An Enemy entering this trigger while
 * no charge is armed sets Lock_On, and Update counts timeElapsed up to timeOut to arm Charge. An
 * Enemy entering while Charge is armed retags the partner as Shell, boosts the agent, shows the
 * lance and sends the partner to that enemy. When an Enemy leaves, the timer restarts, and during
 * a charge ChargeOff restores the tag, agent values and lance three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PatnerChase_C_P : MonoBehaviour
{
    public GameObject Patner;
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

    //発射位置のTransform
    private Transform muzzle;
    public float timeOut;
    public GameObject effectPrefab;
    public GameObject effectPrefab_o;

    public GameObject Lance;

    public NavMeshAgent agent;

    /// <summary>
    /// Starts at 0.2 s and restarts from 0 when the enemy leaves, so each lock-on counts down.
    /// </summary>
    public float timeElapsed=0.2f;

    public int ChargeSpeed=10000;

	// Use this for initialization
	void Start ()
    {
        // Start needs a scene object named Partner_mini2 that carries a NavMeshAgent.
        Patner = GameObject.Find("Partner_mini2");

        agent = Patner.GetComponent<NavMeshAgent>();

        Lock_On = false;

        Charge = false;

        Lance.SetActive(false);

        // These are the agent's values at Start, and ChargeOff restores them after every charge.
        Speed_O = agent.speed;
        Accel_O = agent.acceleration;
        Angular_O = agent.angularSpeed;
    }

    void OnTriggerEnter(Collider other)
    {

        if (Charge)
        {
            //もし対象の敵だったら、かつ突進中だったら。。
            if (other.CompareTag("Enemy"))
            {
                //物理挙動からダメージを受け取るためにPlayerタグから変更
                Patner.gameObject.tag = "Shell";

                agent.speed = 130f;
                agent.acceleration = 130f;
                agent.angularSpeed = 10f;

                //爆発エフェクトを付与して1秒で消滅
                GameObject effect = Instantiate(effectPrefab, Patner.transform.position, Quaternion.identity);
                Destroy(effect, 1f);

                Lance.SetActive(true);

                target = other.gameObject;

                // The destination is set once, to where the enemy stood on entry, and is not
                // refreshed if the enemy moves.
                agent.destination = target.transform.position;
            }
        }


        else if (other.CompareTag("Enemy"))
        {
            Lock_On = true;
        }
        
	}

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Lock_On = false;
            timeElapsed = 0;

            if (Charge)
            {
                //coroutine で関数を動かす
                StartCoroutine(ChargeOff());
            }
        }
    }

    IEnumerator ChargeOff()
    {
        // Each Enemy exit during a charge starts its own ChargeOff, each ending three seconds
        // after that exit.
        yield return new WaitForSeconds(3);

        //タグをPlayerに戻す
        Patner.gameObject.tag = "Player";

        //パラメータを戻す
        agent.speed = Speed_O;
        agent.acceleration = Accel_O;
        agent.angularSpeed = Angular_O;

        Charge = false;

        Lance.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        if (Lock_On&&!Charge)
        {
            
            timeElapsed += Time.deltaTime;
            if (timeElapsed >= timeOut)
            {
                Charge = true;
            }
        }
    }

    /// <summary>
    /// While charging, Enemy or Object bodies that hit this object are pushed along this object's
    /// forward direction by force.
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
                }
            }
        }
    }
}
