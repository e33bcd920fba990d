/*
 * Gives a three-part tank (body, turret, gun) hit points that drop on player shells and on
 * collisions with Object-tagged props faster than 60. Each counted hit starts DamageCoroutine,
 * which tints all three parts red for half a second. While the tint lasts, the Damage flag blocks
 * further HP loss. The hit that brings HP to zero or below turns the parts into free physics
 * bodies so they fall apart, plays the collapse sound and removes this object half a second later.
 * Start disables the parts' box colliders and caches their rigidbodies for that release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyGuards : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //カンの効果音
    public AudioSource Source2;
    public AudioClip bomb2;

    public AudioSource Source;
    public AudioClip kan;

    private Renderer _renderer;

    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;

    //ダメージを受けたかどうか
    public bool Damage;

    private Rigidbody rb_Ta;
    private Rigidbody rb_Tu;
    private Rigidbody rb_Gu;

    //objectのHP
    public int objectHP;
 
    // Use this for initialization
    void Start()
    {
        //AudioSourceコンポーネントをキャッシュする
        Source = GetComponent<AudioSource>();

        Damage = false;
        // The parts' colliders stay off while the tank is intact and are enabled only on
        // destruction, when their rigidbodies also stop being kinematic.
        TankBody.GetComponent<BoxCollider>().enabled = false;
        TurretBody.GetComponent<BoxCollider>().enabled = false;
        Gun.GetComponent<BoxCollider>().enabled = false;

        rb_Ta = TankBody.GetComponent<Rigidbody>();
        rb_Tu = TurretBody.GetComponent<Rigidbody>();
        rb_Gu = Gun.GetComponent<Rigidbody>();
    }

    //tagがShellのオブジェクトが当たったり、強い力で何かが当たるとHPが減っていき、0になると爆発と共に消える。
    //オブジェクトが当たった時、壊れた時にそれぞれ違う効果音がなる。
    void OnCollisionEnter(Collision other)
    {
        //対象がプレイヤーの弾なら
        if (other.gameObject.tag == "Shell")
        {
            //効果音を鳴らす
            Source.PlayOneShot(kan);

            // The clang plays on every shell hit, but HP drops only when no flash is running, so
            // two shells landing within 0.5 s cost one HP.
            if (!Damage)
            {
                //HPを減らす
                objectHP--;

                //ダメージ時の点滅関数
                StartCoroutine(DamageCoroutine());

                // With HP 3, the first counted hit leaves 2 and shows the small blast. The third
                // reaches 0 and takes the collapse branch. An HP of 0 or below before a hit also
                // collapses.
                if (objectHP > 0)
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                    Destroy(effect, 2f); 
                }

                else
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    //落下する効果音
                    Source2.PlayOneShot(bomb2);

                    
                    // Leaving kinematic mode, enabling the colliders and clearing every position
                    // and rotation constraint lets gravity and collisions move each part on its
                    // own.
                    rb_Ta.isKinematic = false;
                    rb_Tu.isKinematic = false;
                    rb_Gu.isKinematic = false;

                    TankBody.GetComponent<BoxCollider>().enabled = true;
                    TurretBody.GetComponent<BoxCollider>().enabled = true;
                    Gun.GetComponent<BoxCollider>().enabled = true;

                    rb_Ta.constraints = RigidbodyConstraints.None;
                    rb_Tu.constraints = RigidbodyConstraints.None;
                    rb_Gu.constraints = RigidbodyConstraints.None;

                    Destroy(gameObject,0.5f);
                }
            }
        }

        // Only the Object tag is handled here, and only above 60 units of relative speed. A Shell
        // hit has already been handled above, whatever its speed.
        if (other.relativeVelocity.magnitude > 60)
        {
            //タグがObjectなら
            if (other.gameObject.tag == "Object")
            {
                //効果音を鳴らす
                Source.PlayOneShot(kan);

                if (!Damage)
                {
                    //HPを減らす
                    objectHP--;

                    //ダメージ時の点滅関数
                    StartCoroutine(DamageCoroutine());

                    if (objectHP > 0)
                    {
                        //爆発エフェクトを付与して2秒で消滅
                        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                        Destroy(effect, 2f); 
                    }

                    else
                    {
                        //爆発エフェクトを付与して2秒で消滅
                        GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                        Destroy(effect, 2f);

                        //落下する効果音
                        Source2.PlayOneShot(bomb2);

                        
                        rb_Ta.isKinematic = false;
                        rb_Tu.isKinematic = false;
                        rb_Gu.isKinematic = false;

                        TankBody.GetComponent<BoxCollider>().enabled = true;
                        TurretBody.GetComponent<BoxCollider>().enabled = true;
                        Gun.GetComponent<BoxCollider>().enabled = true;

                        rb_Ta.constraints = RigidbodyConstraints.None;
                        rb_Tu.constraints = RigidbodyConstraints.None;
                        rb_Gu.constraints = RigidbodyConstraints.None;

                        Destroy(gameObject, 0.5f);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Reading Renderer.material gives each renderer its own material instance. The copies made
    /// first keep the colours from before the flash while those instances are tinted red.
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

        // Damage is set before the first yield, so it is already true when StartCoroutine returns
        // to OnCollisionEnter.
        Damage = true;

        yield return new WaitForSeconds(0.5f);

        // The tinted instances are destroyed before the saved copies are assigned back, so each
        // flash leaves no extra material behind.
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
