/*
 * Applies collision damage to player two and drives the hit and death feedback. OnCollisionEnter
 * sorts each contact by tag. A "Shell" costs one life at any speed. An "Object", "Enemy" or
 * "Player" costs one life only when the relative speed is above 60. Each such hit plays kan and
 * starts DamageCoroutine when no flash is running. The hit that leaves life at zero starts
 * DeadCoroutine, which clears Player2_SetActive for WinLabel to read and then loads PLANS_VS.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks player two's life. Each damaging contact costs one life, flashes the tank red and plays a
/// hit sound. At zero, the tank explodes, the winner label shows and the selection scene
/// loads.
/// </summary>
public class PlayerHealth_VS2 : MonoBehaviour
{
    public GameObject effectPrefab1;
    public GameObject effectPrefab2;
    public AudioClip bomb1;
    public AudioClip kan;
    public AudioSource Source;
    /// <summary>
    /// Starting life, set in the Inspector. Player_VSHP2 reads it once in its Start as the full-bar
    /// value, so it should be positive before play.
    /// </summary>
    public int life;
    Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    /// <summary>
    /// True while the red flash runs. Hits during that time still cost life but start no second
    /// flash, so the saved original materials are never replaced by copies of red ones.
    /// </summary>
    public bool Damage;
    public Transform Player2_VS;
    public bool Player2_SetActive;
    public GameObject WinLabel2;
    void Start()
    {
        this.Source = GetComponent<AudioSource>();
        Damage = false;
        Player2_SetActive = true;
        WinLabel2.SetActive(false);
        // The tank and turret bodies come from player two's controller and replace any Inspector
        // values. Gun is not replaced and must be assigned in the Inspector.
        PlayerController_VS2 controller = Player2_VS.GetComponent<PlayerController_VS2>();
        TurretBody = controller.Turret_Body_VS2;
        TankBody = controller.Tank_Body_VS2;
    }


    void OnCollisionEnter(Collision other)
    {
        // An enemy shell only calls Vibration.Vibrate here and costs no life.
        if (other.gameObject.tag == "EnemyShell")
        {
                Vibration.Vibrate(500);
        }
        
        if (other.gameObject.tag == "Shell")
        {
            life--;

            if (Damage == false)
            {
                IEnumerator coroutine = DamageCoroutine();
                StartCoroutine(coroutine);
            }

            Source.PlayOneShot(kan);
            Vibration.Vibrate(500);

            // Only the hit that brings life to exactly zero takes the death branch. Later hits
            // leave life below zero and take neither branch, so the blast and DeadCoroutine start
            // at most once.
            if (life > 0)
            {
                GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
                Destroy(effect, 2f);
            }
            else if (life == 0)
            {
                Source.PlayOneShot(bomb1);
                GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                Destroy(effect, 2f);
                // Halts the tank's current motion as it explodes.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                IEnumerator coroutine = DeadCoroutine();
                StartCoroutine(coroutine);
            }
        }
        if (other.relativeVelocity.magnitude > 60f)
        {
            if (other.gameObject.tag == "Object")
            {
                life--;

                if (Damage == false)
                {
                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);
                }

                Source.PlayOneShot(kan);

                if (life > 0)
                {
                    GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);
                }
                else if (life == 0)
                {
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    Source.PlayOneShot(bomb1);

                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    IEnumerator coroutine = DeadCoroutine();
                    StartCoroutine(coroutine);
                }
            }
            if (other.gameObject.tag == "Enemy")
            {
                life--;

                if (Damage == false)
                {
                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);
                }

                Source.PlayOneShot(kan);

                if (life > 0)
                {
                    GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);
                }
                else if (life == 0)
                {
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    Source.PlayOneShot(bomb1);

                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    IEnumerator coroutine = DeadCoroutine();
                    StartCoroutine(coroutine);
                }
            }

            if (other.gameObject.tag == "Player")
            {
                life--;

                if (Damage == false)
                {
                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);
                }

                Source.PlayOneShot(kan);

                if (life > 0)
                {
                    GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);
                }
                else if (life == 0)
                {
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    Source.PlayOneShot(bomb1);

                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    IEnumerator coroutine = DeadCoroutine();
                    StartCoroutine(coroutine);
                }
            }
        }
    }

    /// <summary>
    /// Holds the winner label on screen for three seconds before clearing the flag, hiding this
    /// tank and loading PLANS_VS, so the two-second explosion effect finishes first.
    /// </summary>
    private IEnumerator DeadCoroutine()
    {
        WinLabel2.SetActive(true);
        yield return new WaitForSeconds(3);
        this.Player2_SetActive = false;
        gameObject.SetActive(false);
        SceneManager.LoadScene("PLANS_VS");
    }

    IEnumerator DamageCoroutine()
    {
        // Reading material gives each renderer its own instance, so the red tint touches only this
        // tank. Copies of those instances are saved here for restoring.
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
        Renderer Gun_r = Gun.GetComponent<Renderer>();

        Material originalTankBody = new Material(TankBody_r.material);
        Material originalTurretBody = new Material(TurretBody_r.material);
        Material originalGun = new Material(Gun_r.material);
        TankBody_r.material.EnableKeyword("_Color");
        TurretBody_r.material.EnableKeyword("_Color");
        Gun_r.material.EnableKeyword("_Color");
        TankBody_r.material.SetColor("_Color", new Color(1, 0, 0));
        TurretBody_r.material.SetColor("_Color", new Color(1, 0, 0));
        Gun_r.material.SetColor("_Color", new Color(1, 0, 0));
        // This is set before the first yield, so Damage is already true when StartCoroutine
        // returns, and a second hit in the same frame starts no flash.
        Damage = true;
        yield return new WaitForSeconds(0.5f);
        // The red instances are destroyed before the saved copies are assigned, so a flash leaves
        // no extra material behind.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;
        Damage = false;
    }
}
