/*
 * Tracks the player's life and reacts to collisions. Each enemy shell costs one life, and a hit
 * that finds no flash running starts a half-second red flash that raises Damage, which
 * PlayerController reads to ignore movement meanwhile. When life reaches zero, or the player
 * touches a DEAD-tagged object, a death sequence runs unless the PAUSE object's Pause reports
 * Clear. That sequence grays the camera, freezes time after 3 s and shows the restart and
 * stage-select buttons. Each button restores time scale before loading a scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public GameObject effectPrefab1;   // Effect Prefab
    public GameObject effectPrefab2;   // Effect Prefab
    public AudioClip bomb1;           // Damaged!
    public AudioClip kan;
    public AudioSource Source;
    public int life;
    private Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    /// <summary>
    /// True only while DamageCoroutine's red flash runs. It also keeps a second flash from
    /// starting.
    /// </summary>
    public bool Damage;
    public Transform Player;
    public GameObject DeadLabel;
    public GameObject Dead_Plane;
    public GameObject ReStart_Button;
    public GameObject ReturnStageSelect_Button;
    public GameObject InterstitialAd;
    public GameObject M_Camera;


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
            // Life drops on every enemy shell, even during a flash; only the flash itself is
            // gated.
            this.life--;

            if (!Damage)
            {
                // Renderers are fetched from PlayerController because it spawns the hull and
                // turret at runtime.
                PlayerController status = Player.GetComponent<PlayerController>();
                TurretBody = status.Turret_Body;
                TankBody = status.Tank_Body;
                IEnumerator coroutine = DamageCoroutine();
                StartCoroutine(coroutine);
            }
            Source.PlayOneShot(kan);
            Vibration.Vibrate(500);
            // まだ生きている場合
            if (this.life > 0)
            {
                GameObject effect = (GameObject)Instantiate(effectPrefab1, transform.position, Quaternion.identity);
                Destroy(effect, 2.0f);
            }
            //死んだ場合
            else if (this.life == 0)
            {
                // Only the hit that lands exactly on zero plays the explosion and starts the death
                // sequence. Later hits take life below zero and show neither effect.
                Source.PlayOneShot(bomb1);

                GameObject effect = (GameObject)Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                Destroy(effect, 2.0f);

                this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                // If no active PAUSE object exists, GameObject.Find returns null and GetComponent
                // throws.
                var pause = GameObject.Find("PAUSE");
                var Status = pause.GetComponent<Pause>();
                bool clear = Status.Clear;
                if (!clear)
                {
                    IEnumerator coroutine2 = DeadCoroutine();
                    StartCoroutine(coroutine2);
                }
            }
        }

        if (other.gameObject.tag == "DEAD")
        {
            // A DEAD object kills outright, without the explosion effect or sound.
            life = 0;
            var pause = GameObject.Find("PAUSE");
            var Status = pause.GetComponent<Pause>();
            bool clear = Status.Clear;
            if (!clear)
            {
                IEnumerator coroutine3 = DeadCoroutine();
                StartCoroutine(coroutine3);
            }
        }
    }

    private void PlayerDeadMessage()
    {
        var pause = GameObject.Find("PAUSE");
        var Status = pause.GetComponent<Pause>();
        bool clear = Status.Clear;
        if (!clear)
        {
            IEnumerator coroutine = DeadCoroutine();
            StartCoroutine(coroutine);
        }
    }

    private IEnumerator DeadCoroutine()
    {
        M_Camera.SendMessage("GrayONMessage");
        // WaitForSeconds uses scaled time, and this wait ends before timeScale is set to 0 below.
        yield return new WaitForSeconds(3.0f);

        DeadLabel.SetActive(true);
        Time.timeScale = 0f;

        this.gameObject.SetActive(false);

        ReturnStageSelect_Button.SetActive(true);
        ReStart_Button.SetActive(true);

    }

    public void OnReturnStageSelectButtonClicked()
    {
        // The death sequence left the time scale at 0, and the loaded scene would otherwise start
        // frozen.
        Time.timeScale = 1.0f;

        // Integer Range excludes its maximum, so rd is 0 or 1 and the ad message is sent on about
        // half the clicks.
        int rd = UnityEngine.Random.Range(0, 2);

        if (rd == 1)
        {
            InterstitialAd.SendMessage("DeadMessage");
        }

        SceneManager.LoadScene("Title");
    }

    public void OnRestartButtonClicked()
    {
        Time.timeScale = 1.0f;

        int rd = UnityEngine.Random.Range(0, 2);

        if (rd == 1)
        {
            InterstitialAd.SendMessage("DeadMessage");
        }

        // Reloads the scene that is currently active.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    private IEnumerator DamageCoroutine()
    {
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();
        Renderer Gun_r = Gun.GetComponent<Renderer>();

        // Copies of the current materials are kept so the tint can be undone. Reading
        // Renderer.material gives each renderer its own instance, so the red touches only this
        // tank.
        var originalTankBody = new Material(TankBody_r.material);
        var originalTurretBody = new Material(TurretBody_r.material);
        var originalGun = new Material(Gun_r.material);

        TankBody_r.material.EnableKeyword("_Color");
        TurretBody_r.material.EnableKeyword("_Color");
        Gun_r.material.EnableKeyword("_Color");

        TankBody_r.material.SetColor("_Color", new Color(255 / 255f, 0 / 255f, 0 / 255f));
        TurretBody_r.material.SetColor("_Color", new Color(255 / 255f, 0 / 255f, 0 / 255f));
        Gun_r.material.SetColor("_Color", new Color(255 / 255f, 0 / 255f, 0 / 255f));

        Damage = true;

        yield return new WaitForSeconds(0.5f);


        // The tinted instances are destroyed before the saved copies are assigned back.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;
        TurretBody_r.material = originalTurretBody;
        Gun_r.material = originalGun;

        Damage = false;
    }
}
