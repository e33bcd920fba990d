/*
 * Gives an enemy tank hit points and breaks it apart when they run out. OnCollisionEnter takes a
 * point for any Shell hit, and for Object or Enemy contacts above 60 relative speed.
 * DamageCoroutine tints the parts red and sets Damage for half a second; hits in that window only
 * play a sound. At zero HP the parts become free physics bodies, Enemy_Count is told once through
 * the Dead flag, and the object is destroyed two seconds later. A DEAD-tagged contact skips
 * straight to that report and removal.
 */
using System.Collections;
using UnityEngine;


public class DestroyEnemy : MonoBehaviour
{
    public GameObject effectPrefab;
    public GameObject effectPrefab2;
    public AudioSource Source2;
    public AudioClip bomb2;

    public AudioSource Source;
    public AudioClip kan;

    private Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    /// <summary>
    /// Set only by DamageCoroutine here; while it is true, hits cost no HP.
    /// </summary>
    public bool Damage;
    /// <summary>
    /// Guards EnemyDeadMessage so the counter hears of this tank once, even when a kill and a DEAD
    /// contact both happen.
    /// </summary>
    private bool Dead;

    /// <summary>
    /// Drops by one for each accepted hit. For example, 3 gives two hits that flash and a third
    /// that breaks the tank apart.
    /// </summary>
    public int objectHP;

    private Rigidbody rb_Ta;
    private Rigidbody rb_Tu;
    private Rigidbody rb_Gu;

    public GameObject Enemy_Count;


    private void Start()
    {
        // The AudioSource on this object replaces whatever was assigned to Source, while Source2
        // keeps its assigned value.
        Source = GetComponent<AudioSource>();
        Damage = false;
        Dead = false;

        
        // Part colliders stay off while alive so only this object's own collider takes hits; they
        // are turned on at death.
        TankBody.GetComponent<BoxCollider>().enabled = false;
        TurretBody.GetComponent<BoxCollider>().enabled = false;
        Gun.GetComponent<BoxCollider>().enabled = false;

        // Cached for the death sequence, which makes the parts non-kinematic and unconstrained.
        rb_Ta = TankBody.GetComponent<Rigidbody>();
        rb_Tu = TurretBody.GetComponent<Rigidbody>();
        rb_Gu = Gun.GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision other)
    {
        // Shell hits count at any speed, unlike the Object and Enemy cases below.
        if (other.gameObject.tag == "Shell")
        {
            Source.PlayOneShot(kan);

            // With HP 3, the first shell leaves 2 and starts the flash. A second shell within 0.5
            // s only plays the sound. A later shell leaves 1, and the next one runs the death
            // branch.
            if (!Damage)
            {
                objectHP--;

                if (objectHP > 0)
                {
                    // The coroutine sets Damage before its first wait, so the guard is already
                    // closed when this handler returns.
                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);

                    GameObject explosion = (GameObject)Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                    Destroy(explosion, 2.0f);
                }
                else
                {
                    GameObject explosion = (GameObject)Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                    Destroy(explosion, 2.0f);

                    Source2.PlayOneShot(bomb2);

                    // Releasing the rigidbodies, enabling the part colliders and lifting the
                    // constraints lets the tank fall apart under physics.
                    rb_Ta.isKinematic = false;
                    rb_Tu.isKinematic = false;
                    rb_Gu.isKinematic = false;

                    TankBody.GetComponent<BoxCollider>().enabled = true;
                    TurretBody.GetComponent<BoxCollider>().enabled = true;
                    Gun.GetComponent<BoxCollider>().enabled = true;

                    rb_Ta.constraints = RigidbodyConstraints.None;
                    rb_Tu.constraints = RigidbodyConstraints.None;
                    rb_Gu.constraints = RigidbodyConstraints.None;


                    // Collision moves from this object's box to the freed parts.
                    this.GetComponent<BoxCollider>().enabled = false;

                    // TankBody drops 2 units and is detached from its parent, so it is no longer
                    // under this object's hierarchy when the delayed Destroy removes this object.
                    TankBody.transform.position = TankBody.transform.position + new Vector3(0, -2, 0);

                    TankBody.transform.parent = null;

                    if ((Enemy_Count != null) && (!Dead))
                    {
                        Enemy_Count.SendMessage("EnemyDeadMessage");
                        Dead = true;
                    }

                    // Removal is delayed by two seconds; the Dead flag keeps any later call from
                    // reporting the kill again.
                    Destroy(this.gameObject, 2.0f);
                }
            }
        }
        // A DEAD-tagged contact ends the tank at once, regardless of HP or Damage. It plays no
        // effect or sound and reports to Enemy_Count unless the kill was already reported.
        if (other.gameObject.tag == "DEAD")
        {
            objectHP = 0;
            if ((Enemy_Count != null) && (!Dead))
            {
                Enemy_Count.SendMessage("EnemyDeadMessage");
                Dead = true;
            }

            Destroy(this.gameObject, 2.0f);
        }

        // Contacts from Object and Enemy bodies count only above 60 relative speed; the two
        // branches below repeat the shell handling step for step.
        if (other.relativeVelocity.magnitude > 60f)
        {
            if (other.gameObject.tag == "Object")
            {
                Source.PlayOneShot(kan);

                if (!Damage)
                {
                    objectHP--;

                    if (objectHP > 0)
                    {
                        IEnumerator coroutine = DamageCoroutine();
                        StartCoroutine(coroutine);

                        GameObject explosion = (GameObject)Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                        Destroy(explosion, 2.0f);
                    }
                    else
                    {
                        GameObject explosion = (GameObject)Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                        Destroy(explosion, 2.0f);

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


                        this.GetComponent<BoxCollider>().enabled = false;

                        TankBody.transform.position = TankBody.transform.position + new Vector3(0, -2, 0);

                        TankBody.transform.parent = null;

                        if ((Enemy_Count != null) && (!Dead))
                        {
                            Enemy_Count.SendMessage("EnemyDeadMessage");
                            Dead = true;
                        }

                        Destroy(this.gameObject, 2.0f);
                    }
                }
            }

            if (other.gameObject.tag == "Enemy")
            {
                Source.PlayOneShot(kan);

                if (!Damage)
                {
                    objectHP--;

                    if (objectHP > 0)
                    {
                        IEnumerator coroutine = DamageCoroutine();
                        StartCoroutine(coroutine);

                        GameObject explosion = (GameObject)Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                        Destroy(explosion, 2.0f);
                    }
                    else
                    {
                        GameObject explosion = (GameObject)Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                        Destroy(explosion, 2.0f);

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


                        this.GetComponent<BoxCollider>().enabled = false;

                        TankBody.transform.position = TankBody.transform.position + new Vector3(0, -2, 0);

                        TankBody.transform.parent = null;

                        if ((Enemy_Count != null) && (!Dead))
                        {
                            Enemy_Count.SendMessage("EnemyDeadMessage");
                            Dead = true;
                        }

                        Destroy(this.gameObject, 2.0f);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Makes the tank flash red for 0.5 s. Renderer.material gives each part its own material
    /// instance, and copies of those instances are kept. The instances are tinted, then destroyed
    /// after the wait, and the copies are put back, so the red tint never lingers.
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

        // Until this is cleared below, every damaging branch in OnCollisionEnter skips the HP
        // loss.
        Damage = true;
        yield return new WaitForSeconds(0.5f);

        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;

        Damage = false;
    }

}
