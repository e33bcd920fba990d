/*
 * Tracks the player's lives and reacts to collisions. Each EnemyShell hit costs a life and flashes
 * the tank red for half a second. At zero lives it plays an explosion and starts the death
 * sequence, unless Pause_EX reports the stage cleared. A DEAD-tagged collider or a
 * PlayerDeadMessage starts that sequence directly. The sequence grays the camera by message,
 * waits, freezes time, disables the player and shows buttons whose handlers here unfreeze time,
 * may request an interstitial and load a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerHealth_EX : MonoBehaviour
{

    public GameObject effectPrefab1;
    public GameObject effectPrefab2;
    public AudioClip bomb1;
    public AudioClip kan;
    public AudioSource Source;
    public int life;

    private Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    public bool Damage;
    public Transform Player;
    public GameObject DeadLabel;
    public GameObject Dead_Plane;
    public GameObject ReStart_Button;
    public GameObject ReturnStageSelect_Button;
    public GameObject InterstitialAd;
    public GameObject M_Camera;

    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
        Damage = false;
        DeadLabel.SetActive(false);
    }

    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Shell")
        {
            Vibration.Vibrate(10);
        }

        if (other.gameObject.tag == "EnemyShell")
        {
            // Every EnemyShell contact costs a life, even during the flash; the Damage check only
            // keeps flashes from overlapping.
            life--;

            if (Damage == false)
            {
                // The parts are fetched at hit time because PlayerController_EX creates them in
                // its own Start.
                PlayerController_EX PControllerScript = Player.GetComponent<PlayerController_EX>();
                TurretBody = PControllerScript.Turret_Body;
                TankBody = PControllerScript.Tank_Body;

                IEnumerator Coroutine1 = DamageCoroutine();
                StartCoroutine(Coroutine1);
            }

            Source.PlayOneShot(kan);
            Vibration.Vibrate(500);

            // Hits after life reaches 0 push it negative, e.g. -1, so they play the hit sound and
            // vibration but neither effect.
            if (life > 0)
            {
                GameObject effect = Instantiate(effectPrefab1, transform.position, Quaternion.identity);

                Destroy(effect, 2f);
            }
            else if (life == 0)
            {
                Source.PlayOneShot(bomb1);

                GameObject effect2 = Instantiate(effectPrefab2, transform.position, Quaternion.identity);

                Destroy(effect2, 2f);


                this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                // The pause object is found by the name PAUSE_EX on each call, and a cleared stage
                // suppresses the death sequence.
                GameObject Pause = GameObject.Find("PAUSE_EX");
                Pause_EX ps = Pause.GetComponent<Pause_EX>();
                bool cn = ps.Clear;
                if (cn == false)
                {
                    IEnumerator Coroutine2 = DeadCoroutine();
                    StartCoroutine(Coroutine2);
                }
            }
        }

        if (other.gameObject.tag == "DEAD")
        {
            // A DEAD collider ends the run at once, with no hit sound or explosion.
            life = 0;
            GameObject Pause = GameObject.Find("PAUSE_EX");
            Pause_EX ps = Pause.GetComponent<Pause_EX>();
            bool cn = ps.Clear;
            if (cn == false)
            {
                IEnumerator Coroutine2 = DeadCoroutine();
                StartCoroutine(Coroutine2);
            }

        }
    }

    /// <summary>
    /// This is received by name through SendMessage and makes the same clear check as the collision
    /// paths.
    /// </summary>
    void PlayerDeadMessage()
    {
        GameObject Pause = GameObject.Find("PAUSE_EX");
        Pause_EX ps = Pause.GetComponent<Pause_EX>();
        bool cn = ps.Clear;
        if (cn == false)
        {
            IEnumerator Coroutine2 = DeadCoroutine();
            StartCoroutine(Coroutine2);
        }
    }

    IEnumerator DeadCoroutine()
    {
        M_Camera.SendMessage("GrayONMessage");
        // This wait uses scaled time, so it holds while the game is paused.
        yield return new WaitForSeconds(3f);

        DeadLabel.SetActive(true);

        Time.timeScale = 0f;

        // Deactivating stops coroutines on this object, but the rest of this step still runs, so
        // both buttons below are shown.
        this.gameObject.SetActive(false);

        ReturnStageSelect_Button.SetActive(true);
        ReStart_Button.SetActive(true);
    }

    public void OnReturnStageSelectButtonClicked()
    {
        // Time.timeScale is global and stays at 0 after the death freeze, so it is restored before
        // loading.
        Time.timeScale = 1f;
        int rd = UnityEngine.Random.Range(0, 2);
        if (rd == 1)
        {
            InterstitialAd.SendMessage("DeadMessage");
        }
        SceneManager.LoadScene("Title_EX");
        return;
    }

    public void OnRestartButtonClicked()
    {
        Time.timeScale = 1f;
        int rd = UnityEngine.Random.Range(0, 2);
        if (rd == 1)
        {
            InterstitialAd.SendMessage("DeadMessage");
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        return;
    }

    IEnumerator DamageCoroutine()
    {
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
        Renderer Gun_r = Gun.GetComponent<Renderer>();

        // Copies of the current materials are kept before tinting; after the wait, the tinted
        // instances are destroyed and the copies put back.
        Material originalTankBody = new Material(TankBody_r.material);
        Material originalTurretBody = new Material(TurretBody_r.material);
        Material originalGun = new Material(Gun_r.material);

        TankBody_r.material.EnableKeyword("_Color");
        TurretBody_r.material.EnableKeyword("_Color");
        Gun_r.material.EnableKeyword("_Color");

        TankBody_r.material.SetColor("_Color", new Color(1, 0f, 0f));
        TurretBody_r.material.SetColor("_Color", new Color(1, 0f, 0f));
        Gun_r.material.SetColor("_Color", new Color(1, 0f, 0f));

        // Damage stays true for the 0.5 s flash, which blocks movement in PlayerController_EX and
        // keeps a second flash from starting.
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
