/*
 * Counts down objectHP when this object is hit by a collider tagged Shell at any speed, or by one
 * tagged Object, Player or Enemy at a relative speed above 60. Each counted hit plays kan and
 * starts a 0.2-second red tint of TankBody, TurretBody and Gun unless one is already running.
 * While health stays positive a hit effect is spawned, and the hit that brings it to exactly zero
 * spawns effectPrefab2, plays bomb2 and schedules the object's removal. Source and the three body
 * parts must be assigned in the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyPartner2 : MonoBehaviour
{
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    public AudioClip kan;
    public AudioClip bomb2;
    public AudioSource Source;

    private Renderer _renderer;

    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;

    /// <summary>
    /// True while a tint is running, so overlapping hits neither stack tints nor capture an already
    /// red material as the one to restore.
    /// </summary>
    public bool Damage;
    /// <summary>
    /// Health at zero destroys the object half a second later; hits in that window count down
    /// again but do not replay the final effects.
    /// </summary>
    public int objectHP;

    // Start is called before the first frame update
    void Start()
    {
        Damage = false;
    }

    void OnCollisionEnter(Collision other)
    {
        // A collider has one tag, so at most one of the four blocks counts a given collision.
        // Example: with objectHP 3, two hits spawn effectPrefab and the third takes the
        // destruction path.
        if (other.gameObject.tag == "Shell")
        {
            this.objectHP--;
            if (!Damage)
                StartCoroutine(DamageCoroutine());
            Source.PlayOneShot(kan);
            if (this.objectHP > 0)
            {
                GameObject effect = Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                Destroy(effect, 2.0f);//この数字は操作を受けるオブジェクトを壊した時の爆発時間
            }
            else if (this.objectHP == 0)
            {
                // Only exactly zero reaches this branch; a starting objectHP of 0 or less goes
                // negative on the first hit and never gets here.
                GameObject effectM = Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                Destroy(effectM, 2.0f);//操作を受けるオブジェクトを壊した時の爆発時間
                Source.PlayOneShot(bomb2);
                // The 0.5-second delay is longer than the 0.2-second tint, so a tint started by
                // this same hit finishes first.
                Destroy(gameObject, 0.5f);
            }
        }

        // relativeVelocity is the two bodies' velocity relative to each other, so a contact at 60
        // or less costs nothing.
        if ((other.relativeVelocity).magnitude > 60f)
        {
            if (other.gameObject.tag == "Object")
            {
                this.objectHP -= 1;
                if (!Damage)
                    StartCoroutine(DamageCoroutine());
                Source.PlayOneShot(kan);
                if (this.objectHP > 0)
                {
                    GameObject effect = Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                    Destroy(effect, 2.0f);//この数字は操作を受けるオブジェクトを壊した時の爆発時間
                }
                else if (this.objectHP == 0)
                {
                    GameObject effectM = Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                    Destroy(effectM, 2.0f);//操作を受けるオブジェクトを壊した時の爆発時間
                    Source.PlayOneShot(bomb2);
                    Destroy(gameObject, 0.5f);
                }
            }
        }
        if ((other.relativeVelocity).magnitude > 60f)
        {
            if (other.gameObject.tag == "Player")
            {
                this.objectHP -= 1;
                if (!Damage)
                    StartCoroutine(DamageCoroutine());
                Source.PlayOneShot(kan);
                if (this.objectHP > 0)
                {
                    // Player hits use effectPrefab2 for the surviving case too.
                    GameObject effect = Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                    Destroy(effect, 2.0f);//この数字は操作を受けるオブジェクトを壊した時の爆発時間
                }
                else if (this.objectHP == 0)
                {
                    GameObject effectM = Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                    Destroy(effectM, 2.0f);//操作を受けるオブジェクトを壊した時の爆発時間
                    Source.PlayOneShot(bomb2);
                    Destroy(gameObject, 0.5f);
                }
            }

        }
        if ((other.relativeVelocity).magnitude > 60f)
        {
            if (other.gameObject.tag == "Enemy")
            {
                this.objectHP -= 1;
                if (!Damage)
                    StartCoroutine(DamageCoroutine());
                Source.PlayOneShot(kan);
                if (this.objectHP > 0)
                {
                    GameObject effect = Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                    Destroy(effect, 2.0f);//この数字は操作を受けるオブジェクトを壊した時の爆発時間
                }
                else if (this.objectHP == 0)
                {
                    GameObject effectM = Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                    Destroy(effectM, 2.0f);//操作を受けるオブジェクトを壊した時の爆発時間
                    Source.PlayOneShot(bomb2);
                    Destroy(gameObject, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// StartCoroutine runs this synchronously up to the first yield, so Damage is already true when
    /// OnCollisionEnter returns, and a second hit in the same physics step skips the tint.
    /// </summary>
    IEnumerator DamageCoroutine()
    {
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
        Renderer Gun_r = Gun.GetComponent<Renderer>();

        //オブジェクト本来の色を取得　これを変更後に入れることで。本来の色に戻す
        Material originalTankBody = new Material(TankBody_r.material);
        // Renderer.material hands back a per-renderer instance, so the copy keeps the untinted
        // properties while that instance is tinted below.
        Material originalTurretBody = new Material(TurretBody_r.material);
        Material originalGun = new Material(Gun_r.material);

        TankBody_r.material.EnableKeyword("_Color");
        TurretBody_r.material.EnableKeyword("_Color");
        Gun_r.material.EnableKeyword("_Color");

        TankBody_r.material.SetColor("_Color", new Color(1.0f, 0.0f, 0.0f));
        TurretBody_r.material.SetColor("_Color", new Color(1.0f, 0.0f, 0.0f));
        Gun_r.material.SetColor("_Color", new Color(1.0f, 0.0f, 0.0f));

        Damage = true;
        yield return new WaitForSeconds(0.2f);

        // The tinted instances are destroyed before the copies are swapped in, so each tint leaves
        // no stray material behind.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;

        Damage = false;
    }

}
