/*
 * Tracks hit points for a spear-carrying enemy with three rendered parts. Shell hits always count,
 * while Enemy, Object and Player hits count only above 100 units of relative speed. Each counted
 * hit lowers HP by one and plays a clang. It shows a small blast, or, on the hit that reaches
 * exactly zero, the large blast and destroy sound before the object is removed a second later.
 * DamageCoroutine tints the parts red for 0.2 s, and the Damage flag only keeps a second flash
 * from starting, not HP from dropping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destroy_ESpear : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //カンの効果音
    public AudioClip kan;
    public AudioClip bomb2;
    public AudioSource Source;

    private Renderer _renderer;

    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;

    //ダメージを受けたかどうか
    public bool Damage;

    //objectのHP
    public int objectHP;

    // Use this for initialization
    void Start()
    {
        // Source is not fetched here, so PlayOneShot relies on the value assigned in the
        // Inspector.
        Damage = false;
    }

    //tagがShellのオブジェクトが当たったり、強い力で何かが当たるとHPが減っていき、0になると爆発と共に消える。
    //オブジェクトが当たった時、壊れた時にそれぞれ違う効果音がなる。
    void OnCollisionEnter(Collision other)
    {

        // Unlike the flash, the HP loss is not gated by Damage, so two shells in the same instant
        // cost two HP.
        if (other.gameObject.tag == "Shell")
        {
            //HPを減らす
            objectHP--;


            if (!Damage)
            {
                //ダメージ時の点滅関数
                StartCoroutine(DamageCoroutine());
            }


            //効果音を鳴らす
            Source.PlayOneShot(kan);

            // Only the hit that brings HP to zero plays the blast; further hits in the 1 s before
            // removal do not.
            if (objectHP > 0)
            {
                //爆発エフェクトを付与して2秒で消滅
                GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                Destroy(effect, 2f);

            }

            else if (objectHP == 0)
            {
                //爆発エフェクトを付与して2秒で消滅
                GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                Destroy(effect, 2f);

                Source.PlayOneShot(bomb2);

                Destroy(gameObject, 1f);
            }
        }


        // A Shell hit faster than 100 is not counted twice, because its tag matches none of the
        // three checks below.
        if (other.relativeVelocity.magnitude > 100)
        {
            //タグがEnemy、Object、もしくはPlayerなら
            if (other.gameObject.tag == "Enemy")
            {
                //HPを減らす
                objectHP--;


                if (!Damage)
                {
                    //ダメージ時の点滅関数
                    StartCoroutine(DamageCoroutine());
                }


                //効果音を鳴らす
                Source.PlayOneShot(kan);

                if (objectHP > 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                }

                else if (objectHP == 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    Source.PlayOneShot(bomb2);

                    Destroy(gameObject, 1f);
                }
                
            }

            if (other.gameObject.tag == "Object")
            {
                //HPを減らす
                objectHP--;


                if (!Damage)
                {
                    //ダメージ時の点滅関数
                    StartCoroutine(DamageCoroutine());
                }


                //効果音を鳴らす
                Source.PlayOneShot(kan);

                if (objectHP > 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                }

                else if (objectHP == 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    Source.PlayOneShot(bomb2);

                    Destroy(gameObject, 1f);
                }
            }

            if (other.gameObject.tag == "Player")
            {
                //HPを減らす
                objectHP--;


                if (!Damage)
                {
                    //ダメージ時の点滅関数
                    StartCoroutine(DamageCoroutine());
                }

                //効果音を鳴らす
                Source.PlayOneShot(kan);

                if (objectHP > 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                }

                else if (objectHP == 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    Source.PlayOneShot(bomb2);

                    Destroy(gameObject, 1f);
                }

            }
            
        }
    }

    /// <summary>
    /// Saves copies of the three renderers' material instances, tints the instances red, and after
    /// 0.2 s destroys them and puts the copies back.
    /// </summary>
    IEnumerator DamageCoroutine()
    {

        //点滅する前の色を保管しておく
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
        Renderer Gun_r = Gun.GetComponent<Renderer>();

        Material originalTankBody = new Material(TankBody_r.material);
        Material originalTurretBody = new Material(TurretBody_r.material);
        Material originalGun = new Material(Gun_r.material);

        //色の変更を可能にする
        TankBody_r.material.EnableKeyword("_Color");
        TurretBody_r.material.EnableKeyword("_Color");
        Gun_r.material.EnableKeyword("_Color");

        //色を変更する
        TankBody_r.material.SetColor("_Color", new Color(1.0f, 0.0f, 0.0f));
        TurretBody_r.material.SetColor("_Color", new Color(1.0f, 0.0f, 0.0f));
        Gun_r.material.SetColor("_Color", new Color(1.0f, 0.0f, 0.0f));

        // Set before the first yield, so any hit in the next 0.2 s sees Damage true and skips
        // starting a second flash.
        Damage = true;

        yield return new WaitForSeconds(0.2f);

        // Destroying the tinted instances before reassigning the saved copies leaves no extra
        // material behind after each flash.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        //ダメージ前の色に戻す
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;

        Damage = false;
    }
}
