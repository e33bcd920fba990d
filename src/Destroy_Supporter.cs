/*
 * Tracks a supporting tank's hit points. EnemyShell hits at any speed, and Enemy, Object or Player
 * contacts above 100 relative speed, each cost one point and start a 0.2 s red flash unless one is
 * already running. The hit that reaches exactly zero plays the large effect and bomb2 and removes
 * the tank one second later. No other object is notified.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destroy_Supporter : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //衝突音
    public AudioClip kan;
    public AudioClip bomb2;
    /// <summary>
    /// Never fetched in code, so it must be assigned before the first collision.
    /// </summary>
    public AudioSource Source;

    private Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    public bool Damage;

    /// <summary>
    /// Can go below zero, because hits keep subtracting after death; only the step to exactly zero
    /// triggers removal.
    /// </summary>
    public int objectHP;

    void Start()
    {
        Damage = false;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "EnemyShell")
        {
            // HP drops even while Damage is set; Damage only keeps a second flash from overlapping
            // the first.
            objectHP = objectHP - 1;

            if (!Damage)
            {
                IEnumerator coroutine = DamageCoroutine();
                StartCoroutine(coroutine);
            }
            Source.PlayOneShot(kan);

            // Only the hit that brings HP to zero plays the death effect and sound, not the hits
            // during the 1 second delay.
            if (objectHP > 0)
            {
                GameObject explosion = (GameObject)Instantiate(effectPrefab, transform.position, Quaternion.identity);
                Destroy(explosion, 2.0f);
            }
            else if (objectHP == 0)
            {
                GameObject explosion = (GameObject)Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                Destroy(explosion, 2.0f);

                Source.PlayOneShot(bomb2);
                Destroy(this.gameObject, 1.0f);
            }
        }

        // One speed threshold covers the three contact tags below, and each branch repeats the
        // shell handling.
        if (other.relativeVelocity.magnitude > 100f)
        {
            if (other.gameObject.tag == "Enemy")
            {
                // For example, with HP 2 an Enemy contact at 120 makes HP 1, starts the flash and
                // shows the small effect. A second such contact within 0.2 s still brings HP to 0
                // and runs the removal.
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

                    Destroy(this.gameObject, 1.0f);
                }
            }

            // Fast contacts with Object-tagged bodies damage this tank too.
            if (other.gameObject.tag == "Object")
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

                    Destroy(this.gameObject, 1.0f);
                }
            }

            // Player-tagged contacts above the threshold also damage the supporter.
            if (other.gameObject.tag == "Player")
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

                    Destroy(this.gameObject, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Keeps copies of each part's material instance and tints the instances red. After 0.2 s it
    /// destroys the tinted instances and restores the copies. Damage stays true during the wait, so
    /// overlapping hits do not start a second round of copies.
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

        // Materials are engine objects that are not collected when dropped, so the tinted
        // instances are destroyed before the copies take their place.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;

        // Cleared only after the materials are restored, so the next flash copies the original
        // colours and not the red ones.
        Damage = false;
    }

}
