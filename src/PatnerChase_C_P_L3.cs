/*
 * Runs a charge for the partner found as Partner_mini2. An Enemy in this trigger sets Lock_On,
 * which lets Update count timeElapsed up to timeOut and arm Charge. An Enemy entering while armed
 * retags the partner Shell, raises the agent's speed and acceleration to 130, shows Lance and
 * Shield, and sends the agent to that enemy. An Enemy leaving restarts the timer, and during a
 * charge ChargeOff puts everything back three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PatnerChase_C_P_L3 : MonoBehaviour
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
    public GameObject Shield;

    public NavMeshAgent agent;

    /// <summary>
    /// Restarts from 0 when the enemy leaves, so each lock-on counts down.
    /// </summary>
    public float timeElapsed = 0.2f;

    public int ChargeSpeed = 10000;

    // Use this for initialization
    void Start()
    {
        Patner = GameObject.Find("Partner_mini2");

        agent = Patner.GetComponent<NavMeshAgent>();

        Lock_On = false;

        Charge = false;

        Lance.SetActive(false);
        Shield.SetActive(false);

        // Saved once here, and every ChargeOff restores these values.
        Speed_O = agent.speed;
        Accel_O = agent.acceleration;
        Angular_O = agent.angularSpeed;
    }

    void OnTriggerEnter(Collider other)
    {

        // While Charge is armed, an Enemy entry starts the rush instead of setting Lock_On.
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
                Shield.SetActive(true);

                target = other.gameObject;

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
            // With timeOut 2, each new lock-on after this reset needs two full seconds with an
            // enemy in range; only the first lock-on starts from 0.2.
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
        yield return new WaitForSeconds(3);

        //タグをPlayerに戻す
        Patner.gameObject.tag = "Player";

        //パラメータを戻す
        agent.speed = Speed_O;
        agent.acceleration = Accel_O;
        agent.angularSpeed = Angular_O;

        Charge = false;

        Lance.SetActive(false);
        Shield.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Time accumulates only while an enemy is locked and no charge is armed, so timeElapsed
        // stays at its value once Charge turns true.
        if (Lock_On && !Charge)
        {
            timeElapsed += Time.deltaTime;
            if (timeElapsed >= timeOut)
            {
                Charge = true;
            }
        }
    }

    /// <summary>
    /// Pushes struck Enemy or Object bodies along this object's forward direction whenever Charge
    /// is true, whether or not the rush toward a target has begun.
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
                if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Object")
                {
                    //ぶつかった相手を吹き飛ばす
                    collision.rigidbody.AddForce(transform.forward * force);
                }
            }
        }
    }
}
