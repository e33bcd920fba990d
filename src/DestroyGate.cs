/*
 * Acts as a breakable gate that, once broken, releases a hidden group of enemies and spears. Start
 * hides them. OnCollisionEnter takes one HP for each hit faster than 10 from an Enemy, Shell or
 * EnemyShell, and Update forces HP to zero once timeOut seconds have passed. The gate breaks only
 * on a collision that arrives when HP is already zero or below. That collision plays ban, spawns
 * the blast, reactivates the hidden objects, messages BOSS and Spear1_Chase, and removes the gate
 * a second later.
 */
using UnityEngine;

public class DestroyGate : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //カンの効果音
    public AudioClip kan;
    public AudioSource Source;

    public AudioClip ban;

    //objectのHP
    public int objectHP;
    private bool Dead;

    //効果音、オブジェクトが消えるときに効果音がなるまでのタイマー
    public float timeOut;
    /// <summary>
    /// Counts up from 0 every frame from the start of the scene, whether or not anything has hit
    /// the gate.
    /// </summary>
    private float timeElapsed;

    public Rigidbody _rigidbody;

    public GameObject BOSS;
    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;
    public GameObject Enemy4;

    public GameObject Spear1;
    public GameObject Spear1_Chase;
    public GameObject Spear1_1;
    public GameObject Spear1_2;
    public GameObject Spear1_3;

    // Use this for initialization
    void Start()
    {
        //AudioSourceコンポーネントをキャッシュする
        Source = GetComponent<AudioSource>();

        //壊したら起動する敵をあらかじめ隠しておく
        Enemy1.SetActive(false);
        Enemy2.SetActive(false);
        Enemy3.SetActive(false);
        Enemy4.SetActive(false);

        Spear1.SetActive(false);
        Spear1_1.SetActive(false);
        Spear1_2.SetActive(false);
        Spear1_3.SetActive(false);

    }

    //tagがShellのオブジェクトが当たったり、強い力で何かが当たるとHPが減っていき、0になると爆発と共に消える。
    //オブジェクトが当たった時、壊れた時にそれぞれ違う効果音がなる。
    void OnCollisionEnter(Collision other)
    {
        // HP is checked before the hit is applied, so a hit that lowers HP from 1 to 0 only plays
        // the clang. The gate breaks on the next collision, whatever its tag or speed.
        if (objectHP > 0)
        {
            // A collision matches at most one of the tag checks below, so one collision takes at
            // most one HP.
            if (other.gameObject.tag == "Enemy")
            {
                //プレイヤーの速度が。。の時。。
                if (other.relativeVelocity.magnitude > 10)
                {
                    //効果音を鳴らす
                    Source.PlayOneShot(kan);
                    //HPを減らす
                    objectHP--;
                }
            }

            // Object hits only clang and never lower HP.
            if (other.gameObject.tag == "Object")
            {
                //プレイヤーの速度が。。の時。。
                if (other.relativeVelocity.magnitude > 10)
                {
                    //効果音を鳴らす
                    Source.PlayOneShot(kan);
                }
            }

            //対象がプレイヤーなら
            if (other.gameObject.tag == "Shell")
            {
                //プレイヤーの速度が。。の時。。
                if (other.relativeVelocity.magnitude > 10)
                {
                    //効果音を鳴らす
                    Source.PlayOneShot(kan);
                    //HPを減らす
                    objectHP--;
                }
            }

            //対象が敵の弾なら
            if (other.gameObject.tag == "EnemyShell")
            {
                //プレイヤーの速度が。。の時。。
                if (other.relativeVelocity.magnitude > 10)
                {
                    //効果音を鳴らす
                    Source.PlayOneShot(kan);
                    //HPを減らす
                    objectHP--;
                }
            }
        }

        else if (!Dead)
        {
            //効果音を鳴らす
            Source.PlayOneShot(ban);

            //爆発エフェクトを付与して1.8秒で消滅
            GameObject effect = Instantiate(effectPrefab2,transform.position, Quaternion.identity);
            Destroy(effect, 1.8f);

            //敵キャラを起動する
            Enemy1.SetActive(true);
            Enemy2.SetActive(true);
            Enemy3.SetActive(true);
            Enemy4.SetActive(true);

            Spear1.SetActive(true);
            Spear1_1.SetActive(true);
            Spear1_2.SetActive(true);
            Spear1_3.SetActive(true);

            if (BOSS != null)
            {
                BOSS.SendMessage("hogehogeMessage");
            }

            if (Spear1_Chase != null)
            {
                Spear1_Chase.SendMessage("hogehogeMessage");
            }

            // Dead keeps further collisions in the next second from repeating the sound, effect
            // and messages.
            Dead = true;
            Destroy(gameObject,1.0f);
        }
        
    }

    void Update()
    {
        //タイマーを進める
        timeElapsed += Time.deltaTime;

        // With timeOut 30, HP is set to 0 at the 30th second and kept there every frame after, so
        // the next collision breaks the gate however much HP was left.
        if (timeElapsed >= timeOut)
        {
            objectHP = 0;
        }

    }
}
