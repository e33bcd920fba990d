/*
 * Tracks an allied tank's hit points and can mount a turret on it. Start places the prefab from
 * Plans.getPlayer2_Turret() at this tank's pose as a child. EnemyShell hits at any speed, and
 * Enemy contacts above 100 relative speed, each cost a point and start a 0.2 s red flash unless
 * one is already running. At exactly zero HP the tank tells Score through PartnerDeadMessage and
 * is removed after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyPartner : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //衝突音
    public AudioClip kan;
    public AudioClip bomb2;
    public AudioSource Source;

    private Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    public bool Damage;

    public int objectHP;

    /// <summary>
    /// Receives PartnerDeadMessage from the hit that brings HP to zero.
    /// </summary>
    public GameObject Score;

    void Start()
    {

        Damage = false;

        // The getter is called twice, once to test and once to use; a null result leaves the tank
        // without an added turret.
        if ((Plans.getPlayer2_Turret() != null))
        {
            GameObject Handed_Turret = Plans.getPlayer2_Turret();
            GameObject TurretItem = Instantiate(Handed_Turret, transform.position, transform.rotation) as GameObject;

            // As a child, the turret moves with the tank and is destroyed along with it.
            TurretItem.transform.parent = transform;
        }
    }


    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "EnemyShell")
        {
            // Damage gates only the flash here, not the HP loss, so every hit counts even during a
            // flash.
            objectHP = objectHP - 1;

            if (!Damage)
            {
                IEnumerator coroutine = DamageCoroutine();
                StartCoroutine(coroutine);
            }
            Source.PlayOneShot(kan);

            // Only the hit that brings HP to zero runs the death, so further hits during the 2
            // second delay do not repeat the death effect, sound and PartnerDeadMessage.
            if (objectHP > 0)
            {
                GameObject explosion = (GameObject)Instantiate(effectPrefab, transform.position, Quaternion.identity);
                Destroy(explosion, 2.0f);
            }
            else if (objectHP == 0)
            {
                // For example, with HP 2 the first hit leaves 1 and shows the small effect, and
                // the second leaves 0 and starts the death. A third hit gives -1 and only plays
                // kan.
                GameObject explosion = (GameObject)Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                Destroy(explosion, 2.0f);

                Source.PlayOneShot(bomb2);
                Score.SendMessage("PartnerDeadMessage");

                Destroy(this.gameObject, 2.0f);
            }
        }

        // The threshold here is 100, so slower Enemy contacts leave HP untouched.
        if (other.relativeVelocity.magnitude > 100f)
        {
            if (other.gameObject.tag == "Enemy")
            {
                objectHP = objectHP - 1;

                if (!Damage)
                {
                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);
                }
                Source.PlayOneShot(kan);

                if (objectHP > 0)
                {
                    GameObject explosion = (GameObject)Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                    Destroy(explosion, 2.0f);
                }
                else if (objectHP == 0)
                {
                    GameObject explosion = (GameObject)Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                    Destroy(explosion, 2.0f);

                    Source.PlayOneShot(bomb2);
                    Score.SendMessage("PartnerDeadMessage");

                    Destroy(this.gameObject, 2.0f);
                }
            }
        }
    }

    /// <summary>
    /// Copies each part's material instance, tints the instances red, and restores the copies after
    /// 0.2 s; Damage is true only while it waits.
    /// </summary>
    IEnumerator DamageCoroutine()
    {
        var TankBody_r = TankBody.GetComponent<Renderer>();
        var TurretBody_r = TurretBody.GetComponent<Renderer>();
        var Gun_r = Gun.GetComponent<Renderer>();

        var originalTankBody = new Material(TankBody_r.material);
        var originalTurretBody = new Material(TurretBody_r.material);
        var originalGun = new Material(Gun_r.material);

        // テクスチャの色を変更
        TankBody_r.material.EnableKeyword("_Color");
        TurretBody_r.material.EnableKeyword("_Color");
        Gun_r.material.EnableKeyword("_Color");

        TankBody_r.material.SetColor("_Color", new Color(1f, 0, 0));
        TurretBody_r.material.SetColor("_Color", new Color(1f, 0, 0));
        Gun_r.material.SetColor("_Color", new Color(1f, 0, 0));

        Damage = true;
        yield return new WaitForSeconds(0.2f);

        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;

        Damage = false;
    }

}
