/*
 * Builds the player's tank at startup and drives it from two on-screen touchpads. Start
 * instantiates body and turret prefabs taken from Plans, or loaded from Resources as defaults, and
 * parents the body to Player_EX. It keeps part references that PlayerHealth_EX reads for its
 * damage flash. Each frame the body turns toward its horizontal velocity and the turret follows
 * the aim pad. Each physics step turns the move pad's clamped axes into force and into vibration
 * and engine-sound coroutines, except while PlayerHealth_EX reports Damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

using UnityEngine.AI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Common;

public class PlayerController_EX : MonoBehaviour
{
    public Transform turret;
    public Transform muzzle;
    public GameObject Player_EX;
    public  GameObject N_TankBody;
    public GameObject N_Turret;
    public  GameObject D_TankBody;
    public GameObject D_Turret;
    public GameObject Player1_TankBody;
    public GameObject Player1_Turret;
    public GameObject TankBody;
    public GameObject Turret;
    public GameObject TankBody1;
    public GameObject Turret1;
    public GameObject Turret_Body;
    public GameObject Tank_Body;
    public GameObject effectPrefab1;
    public AudioClip cannon1;
    public AudioClip Engine;
    public AudioSource Source;
    public AudioSource Source2;
    Quaternion toRotation;
    public Transform AimImage;
    
    public GameObject TurretBody2;
     public GameObject Gun2;
    public Renderer TurretBody_r;
    public Renderer TurretBody_r_o;
    public GameObject TurnAndLookTouchpad;
    public GameObject MoveTouchpad;
    public TouchPad TouchpadScript;
    public Vector3 center;

    private int groundLayerMask;
    private float lastAttackTime;

    //TouchpadScriptの中で、m_Draggingがある。
    public float force = 100f;
    public float maxSpeed = 30f;
    /// <summary>
    /// This is degrees per second for the body, but a Slerp factor for the turret. There 360 * 0.02
    /// = 7.2 is clamped to 1, so the turret snaps to the aim.
    /// </summary>
    public float maxAngularVelocity = 360f;

    /// <summary>
    /// Each isRunning flag keeps its coroutine from stacking, since FixedUpdate starts a new one on
    /// every step its condition holds.
    /// </summary>
    public bool isRunning = false;

    public bool isRunning2 = false;
    public bool isRunning3 = false;
    public bool isRunning4 = false;
    public bool isRunning5 = false;
    /// <summary>
    /// Each Vibe flag marks the direction whose pulse finished last. Holding one direction gets 25
    /// after the first 35, and a new direction gets 35 again.
    /// </summary>
    public bool Vibe_R = false;
    public bool Vibe_L = false;
    public bool Vibe_U = false;
    public bool Vibe_D = false;

    void Start()
    {
        // ここで初期設定とかする
        RectTransform Touchpad = TurnAndLookTouchpad.GetComponent<RectTransform>();
        center = Touchpad.localPosition;
        // This is a single-bit mask for the Ground layer; for example, layer 8 gives 1 << 8 = 256.
        groundLayerMask = 1 << LayerMask.NameToLayer("Ground");
        Source = GetComponent<AudioSource>();
        isRunning = false;
        isRunning2 = false;
        isRunning3 = false;
        isRunning4 = false;
        isRunning5 = false;
        Vibe_R = false;
        Vibe_L = false;
        Vibe_U = false;
        Vibe_D = false;
        N_TankBody = Resources.Load("TankBody_1N") as GameObject;
        N_Turret = Resources.Load("Turret_1N") as GameObject;

        // A non-null body from Plans is paired with Plans' turret; otherwise both Resources
        // defaults are used, so body and turret come from the same source.
        if (Plans.getPlayer1_TankBody() != null)
        {
            TankBody = Plans.getPlayer1_TankBody();
            Turret = Plans.getPlayer1_Turret();
        }
        else
        {
            TankBody = N_TankBody;
            Turret = N_Turret;
        }

        TankBody1 = Instantiate(TankBody, Player_EX.transform.position, Player_EX.transform.rotation);
        // PlayerHealth_EX tints these child parts red. They are looked up by child name, so each
        // prefab needs a TankBody or TurretBody child.
        Tank_Body = TankBody1.transform.Find("TankBody").gameObject;
        TankBody1.transform.parent = Player_EX.transform;

        GameObject Turret1 = Instantiate(Turret, Player_EX.transform.position, Player_EX.transform.rotation);
        Turret_Body = Turret1.transform.Find("TurretBody").gameObject;
        this.turret = Turret1.transform;
        // This is the rest rotation the turret returns to whenever the aim pad is not dragged.
        toRotation = turret.rotation;

        GameObject Muzzle_r = Turret1.transform.Find("Muzzle").gameObject;

        // The muzzle is cloned and parented to the turret, and muzzle refers to the clone.
        GameObject Muzzle_r2 = Instantiate(Muzzle_r, Muzzle_r.transform.position, Muzzle_r.transform.rotation);
        Muzzle_r2.transform.parent = Turret1.transform;
        this.muzzle = Muzzle_r2.transform;
    }

    void Update()
    {
        UpdateTank();
        UpdateTurret();
    }

    void UpdateTank()
    {
        // 車体
        // 進行方向を向く

        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        // Below horizontal speed 1, heading is kept, so a nearly stopped or falling tank does not
        // jitter or face a zero direction.
        if (velocity.x * velocity.x + velocity.z * velocity.z < 1f)
        {
            return;
        }


        Vector3 direction = new Vector3(velocity.x, 0, velocity.z);

        // This local hides the toRotation field, so steering the body never changes the turret's
        // rest rotation.
        Quaternion toRotation = Quaternion.LookRotation(direction);

        transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation,
            maxAngularVelocity * Time.deltaTime);




    }

    void UpdateTurret()
    {
        bool fire = TouchpadScript.Fire;

        float x = CrossPlatformInputManager.GetAxis("Mouse X");
        float z = CrossPlatformInputManager.GetAxis("Mouse Y");
        Vector3 target = new Vector3(x, z, 0);
        Vector3 forward = new Vector3(x, 0, z);
        float dX = center.x;
        float dY = center.y;

        // Small deflections are ignored: x 15, z -8 sums to 23 and aims, while x 10, z 5 sums to
        // 15 and does not.
        if (Mathf.Abs(x) + Mathf.Abs(z) > 20)
        {
            if (TouchpadScript.m_Dragging)
            {
                // The rest rotation is captured before turning, so on release the turret settles
                // where it stood at the start of the last aiming frame.
                toRotation = turret.rotation;

                Quaternion turnRotation = Quaternion.LookRotation(forward);

                turret.rotation = Quaternion.Slerp(turret.rotation, turnRotation, maxAngularVelocity * Time.deltaTime);
            }
        }

        if (!TouchpadScript.m_Dragging)
        {
            turret.rotation = toRotation;
        }

    }

    void FixedUpdate()
    {
        // While the damage flash runs, no force is added and the speed clamp is skipped.
        PlayerHealth_EX Health = Player_EX.GetComponent<PlayerHealth_EX>();

        if (Health.Damage == false)
        {
            float h = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            float v = CrossPlatformInputManager.GetAxisRaw("Vertical");

            TouchPad MoveTP = MoveTouchpad.GetComponent<TouchPad>();

            if (MoveTP.m_Dragging)
            {

                // Order matters here. Any h above 15 zeroes both axes first, so the cap of 6 below
                // only acts on h in (6, 15]. For example, h 16 with v 3 gives no movement, and h
                // 10 becomes 6. v has no lower clamp.
                if (h > 15)
                {
                    h = 0; v = 0;
                }

                if (h > 6 && h <= 20)
                {

                    h = 6;

                }
                if (h < -6)
                {
                    h = -6;
                }
                if (v > 6)
                {
                    v = 6;
                }

                Vector3 movement = new Vector3(h, 0, v);

                // Direction pulses fire inside radius sqrt(12), about 3.46, and several can start
                // together. h 2, v 2 gives 8, which starts both the positive-h and positive-v
                // coroutines; beyond the radius only MoveCoroutine5 runs.
                if (h > 1.5 && h * h + v * v <= 12)

                {
                    IEnumerator Coroutine1 = MoveCoroutine();
                    StartCoroutine(Coroutine1);
                }

                if (h < -1.5 && h * h + v * v <= 12)
                {
                    IEnumerator Coroutine1 = MoveCoroutine2();
                    StartCoroutine(Coroutine1);
                }
                if (v > 1.5 && h * h + v * v <= 12)
                {
                    IEnumerator Coroutine1 = MoveCoroutine3();
                    StartCoroutine(Coroutine1);
                }
                if (v < -1.5 && h * h + v * v <= 12)
                {
                    IEnumerator Coroutine1 = MoveCoroutine4();
                    StartCoroutine(Coroutine1);
                }
                if (h * h + v * v > 12)
                {
                    IEnumerator Coroutine1 = MoveCoroutine5();
                    StartCoroutine(Coroutine1);
                }
                // Force is added first and the clamp applied after, so with maxSpeed 30 a velocity
                // of (40, 0, 0) comes out as (30, 0, 0).
                GetComponent<Rigidbody>().AddForce(movement * force);
                GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, maxSpeed);

                
            }
            else
            {
                // Zero force adds nothing, so after release only the clamp to maxSpeed still
                // applies.
                Vector3 movement = new Vector3(0, 0, 0);
                GetComponent<Rigidbody>().AddForce(movement * force);
                GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity,maxSpeed);
            }

           
        }
    }

    /// <summary>
    /// Gives a positive-h pulse at most once per 0.5 s. The Vibe flags change only after the wait,
    /// so the first pulse in a new direction uses 35.
    /// </summary>
    IEnumerator MoveCoroutine()
    {
        if (isRunning == true)
        {
            yield break;
        }

        isRunning = true;

        if (Vibe_R == true)
        {
            Vibration.Vibrate(25);
        }
        else
        {
            Vibration.Vibrate(35);
        }

        yield return new WaitForSeconds(0.5f);


        isRunning = false;

        Vibe_R = true;
        Vibe_L = false;
        Vibe_U = false;
        Vibe_D = false;
    }

       /// <summary>
       /// Same pattern as MoveCoroutine for negative h, with isRunning2 and Vibe_L.
       /// </summary>
       IEnumerator MoveCoroutine2()
    {
        if (isRunning2 == true)
        {
            yield break;
        }

        isRunning2 = true;

        if (Vibe_L == true)
        {
            Vibration.Vibrate(25);
        }
        else
        {
            Vibration.Vibrate(35);
        }

        yield return new WaitForSeconds(0.5f);


        isRunning2 = false;
        Vibe_L = true;
        Vibe_R = false;
        Vibe_U = false;
        Vibe_D = false;
    }

       /// <summary>
       /// Same pattern for positive v, with isRunning3 and Vibe_U.
       /// </summary>
       IEnumerator MoveCoroutine3()
    {
        if (isRunning3 == true)
        {
            yield break;
        }

        isRunning3 = true;

        if (Vibe_U == true)
        {
            Vibration.Vibrate(25);
        }
        else
        {
            Vibration.Vibrate(35);
        }

        yield return new WaitForSeconds(0.5f);


        isRunning3 = false;
        Vibe_U = true;
        Vibe_L = false;
        Vibe_R = false;
        Vibe_D = false;
    }

        /// <summary>
        /// Same pattern for negative v, with isRunning4 and Vibe_D.
        /// </summary>
        IEnumerator MoveCoroutine4()
    {
        if (isRunning4 == true)
        {
            yield break;
        }

        isRunning4 = true;

        if (Vibe_D == true)
        {
            Vibration.Vibrate(25);
        }
        else
        {
            Vibration.Vibrate(35);
        }

        yield return new WaitForSeconds(0.5f);


        isRunning4 = false;
        Vibe_D = true;
        Vibe_R = false;
        Vibe_L = false;
        Vibe_U = false;
    }

    /// <summary>
    /// For a drag outside the radius: about every 0.2 s it gives a 35 pulse and plays Engine on
    /// Source2, leaving the Vibe flags untouched.
    /// </summary>
    IEnumerator MoveCoroutine5()
    {
        if (isRunning5 == true)
        {
            yield break;
        }

        isRunning5 = true;




        yield return new WaitForSeconds(0.1f);

        Vibration.Vibrate(35);

        yield return new WaitForSeconds(0.1f);
        Source2.PlayOneShot(Engine);


        isRunning5 = false;
    }

}
