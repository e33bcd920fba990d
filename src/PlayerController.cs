/*
 * Drives the player tank. Start builds the hull, turret and a muzzle copy from prefabs chosen
 * through Plans. Update turns the hull toward its horizontal velocity and aims the turret from the
 * look touchpad. FixedUpdate pushes the Rigidbody from the move touchpad's axes, but only while
 * the PlayerHealth on Player reports no Damage. Each physics step also starts vibration coroutines
 * chosen by direction, and a strong push plays the Engine clip. Other scripts read muzzle, turret,
 * Turret_Body and Tank_Body after Start has set them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start with the instantiated turret's transform. UpdateTurret rotates it and
    /// PlayerShotShell reads it every frame.
    /// </summary>
    public Transform turret; // 本体が持っている回転させたいタレットを登録する

    /// <summary>
    /// Set in Start to a copy of the prefab's Muzzle object, parented to the turret so it follows
    /// the turret's rotation.
    /// </summary>
    public Transform muzzle; // 弾の発射地点

    private int groundLayerMask;
    private float lastAttackTime;

    public GameObject Player;

    public GameObject N_TankBody;
    public GameObject N_Turret;
    public GameObject D_TankBody;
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
    // 効果音
    public AudioClip cannon1;     // 大砲の音
    public AudioClip Engine;
    public AudioSource Source;
    /// <summary>
    /// Plays the Engine clip from MoveCoroutine5. Unlike Source, Start never assigns it, so it has
    /// to be set in the inspector.
    /// </summary>
    public AudioSource Source2;
    /// <summary>
    /// Rotation the turret snaps back to when the look pad is released. It starts as the spawned
    /// turret's rotation and is saved on each turning frame before the new rotation is applied.
    /// </summary>
    Quaternion toRotation;
    public Transform AimImage;
    public GameObject TurretBody2;
    public GameObject Gun2;

    public Renderer TurretBody_r;
    public Renderer TurretBody_r_o;

    public GameObject TurnAndLookTouchpad;
    public GameObject MoveTouchpad;

    /// <summary>
    /// Each flag gates one coroutine and stays set while that coroutine waits, so repeat starts
    /// from FixedUpdate exit at once. They map in order to right, left, up and down pulses, and the
    /// fifth to the strong push.
    /// </summary>
    public bool isRunning;
    public bool isRunning2;
    public bool isRunning3;
    public bool isRunning4;
    public bool isRunning5;

    /// <summary>
    /// Remember which direction finished its pulse last. Each finishing direction sets its own flag
    /// and clears the other three, so at most one stays true. A repeat in the same direction
    /// vibrates 25 ms instead of 35 ms.
    /// </summary>
    public bool Vibe_R;
    public bool Vibe_L;
    public bool Vibe_U;
    public bool Vibe_D;

    /// <summary>
    /// force scales the clamped axis vector, and maxSpeed caps the Rigidbody speed after each push.
    /// maxAngularVelocity is the hull's turn rate in degrees per second and is also used as the
    /// turret's Slerp factor.
    /// </summary>
    public float force = 100.0f;
    public float maxSpeed = 30.0f;
    public float maxAngularVelocity = 360.0f;

    /* ********************************
     * 　　　　　　 Start
     * ********************************/
    void Start()
    {
        groundLayerMask = 1 << LayerMask.NameToLayer("Ground");

        // Replaces any inspector value with this object's own AudioSource.
        Source = GetComponent<AudioSource>();

        this.isRunning = false;
        this.isRunning2 = false;
        this.isRunning3 = false;
        this.isRunning4 = false;
        this.isRunning5 = false;

        this.Vibe_R = false;
        this.Vibe_L = false;
        this.Vibe_U = false;
        this.Vibe_D = false;

        // Default prefabs, used when Plans holds no player tank body.
        N_TankBody = Resources.Load("TankBody_1N") as GameObject;
        N_Turret = Resources.Load("Turret_1N") as GameObject;


        // Only the tank body decides the branch. When it is present, the turret also comes from
        // Plans, so body and turret are always taken from the same source.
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

        // The hull spawns at Player's pose and is parented to it. If the prefab has no child named
        // TankBody, Find returns null and .gameObject throws.
        TankBody1 = (GameObject)Instantiate(TankBody, Player.transform.position, Player.transform.rotation);
        Tank_Body = TankBody1.transform.Find("TankBody").gameObject;
        TankBody1.transform.parent = Player.transform;

        // The turret spawns at the same pose. Its TurretBody child is kept for the red damage tint
        // that PlayerHealth applies.
        GameObject Turret2 = (GameObject)Instantiate(Turret, Player.transform.position, Player.transform.rotation);
        Turret_Body = Turret2.transform.Find("TurretBody").gameObject;
        turret = Turret2.transform;
        toRotation = turret.rotation;

        GameObject muzzlePos = Turret2.transform.Find("Muzzle").gameObject; // 親を指定してやる
        // The copy of Muzzle, not the prefab's own child, becomes the firing point that
        // PlayerShotShell reads.
        GameObject newMuzzlePos = (GameObject)Instantiate(muzzlePos, muzzlePos.transform.position, muzzlePos.transform.rotation);
        newMuzzlePos.transform.parent = Turret2.transform;

        muzzle = newMuzzlePos.transform;
    }

    /* ********************************
     * 　　　　　　 Update
     * ********************************/
    void Update()
    {
        // Hull heading is updated first, then turret aim, once per frame.
        UpdateTank();
        UpdateTurret();
    }


    /* ********************************
     * 　　　　　　UpdateTank
     * ********************************/
    void UpdateTank()
    {
        //Rigidbodyのvelocityにアクセスしてみる
        Vector3 velocity = this.GetComponent<Rigidbody>().velocity;

        /***　Tankの向きを変える ***/
        if (velocity.x * velocity.x + velocity.z * velocity.z < 1)
        {
            // Below a horizontal speed of 1 the hull keeps its heading, so LookRotation never gets
            // a near-zero vector.
            return;
        }

        Vector3 forward = new Vector3(velocity.x, 0, velocity.z);
        Quaternion rotation = Quaternion.LookRotation(forward);
        // RotateTowards limits each turn to maxAngularVelocity * deltaTime degrees. With the
        // default 360 at 60 frames per second, that is 6 degrees per frame.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxAngularVelocity * Time.deltaTime);

    }


    /* ********************************
     * 　　　　　　UpdateTurret
     * ********************************/
    void UpdateTurret()
    {
        GameObject touchObj = TurnAndLookTouchpad;

        RectTransform rt = touchObj.GetComponent<RectTransform>();
        // The look pad's TouchPad supplies only the drag state. The aim direction comes from the
        // Mouse X and Mouse Y axes through CrossPlatformInputManager.
        TouchPad tp = touchObj.GetComponent<TouchPad>();

        var turnAndLook = tp.Fire;
        var turnAndLookX = CrossPlatformInputManager.GetAxis("Mouse X");
        var turnAndLookY = CrossPlatformInputManager.GetAxis("Mouse Y");

        Vector3 target = new Vector3(turnAndLookX, turnAndLookY, 0);
        // Axis X maps to world X and axis Y to world Z, so dragging up aims the turret forward.
        Vector3 forward = new Vector3(turnAndLookX, 0, turnAndLookY);

        var pos = rt.localPosition;
        var posX = pos.x;
        var posY = pos.y;

        // Turns only while dragging with a summed absolute axis above 20. For example, X 15 and Y
        // -8 gives 23 and turns, while X 10 and Y 5 gives 15 and keeps the current aim.
        if (Mathf.Abs(turnAndLookX) + Mathf.Abs(turnAndLookY) > 20 && tp.m_Dragging == true)
        {
            toRotation = turret.rotation;
            Quaternion turnRotation = Quaternion.LookRotation(forward);
            // Slerp clamps its factor to 1. With 360 times any frame time above about 2.8 ms, the
            // turret jumps straight to the drag direction.
            turret.rotation = Quaternion.Slerp(turret.rotation, turnRotation, maxAngularVelocity * Time.deltaTime);
        }

        if (tp.m_Dragging == false)
        {
            // On release the turret returns to toRotation, the rotation it had before the last
            // turning frame.
            turret.rotation = toRotation;
        }

    }


    /* ********************************
     * 　　　　　 FixedUpdate
     * ********************************/
    void FixedUpdate()
    {
        // PlayerHealth sets Damage during the half-second red flash after a hit. While it is set,
        // no input, force or speed clamp is applied here.
        PlayerHealth status = Player.GetComponent<PlayerHealth>();

        if (!status.Damage)
        {

            var Horizontal = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            var Vertical = CrossPlatformInputManager.GetAxisRaw("Vertical");

            var MoveTouchObj = MoveTouchpad;
            TouchPad MoveTP = MoveTouchObj.GetComponent<TouchPad>();

            if (MoveTP.m_Dragging == true)
            {
                /* ************************
                 * 　　　　　　左側
                 * ***********************/
                if (Horizontal > 15)
                {
                    Horizontal = 0;
                    Vertical = 0;
                }

                if (Horizontal > 6 && Horizontal <= 20) { Horizontal = 6; }

                if (Horizontal < -6) { Horizontal = -6; }

                if (Vertical > 6) { Vertical = 6; }

                Vector3 movement = new Vector3(Horizontal, 0.0f, Vertical); // movement:動き

                // A squared length of 12 splits gentle from strong input. At or below it, each
                // axis past 1.5 starts its own pulse: H 2 and V 1 (5) starts both right and up.
                // Above it, as with H 3 and V 2 (13), only MoveCoroutine5 starts.
                if (Horizontal > 1.5 && (Horizontal * Horizontal + Vertical * Vertical) <= 12)
                {
                    IEnumerator coroutine = MoveCoroutine();
                    StartCoroutine(coroutine);
                }
                if (Horizontal < -1.5 && (Horizontal * Horizontal + Vertical * Vertical) <= 12)
                {
                    IEnumerator coroutine2 = MoveCoroutine2();
                    StartCoroutine(coroutine2);
                }
                if (Vertical > 1.5 && (Horizontal * Horizontal + Vertical * Vertical) <= 12)
                {
                    IEnumerator coroutine3 = MoveCoroutine3();
                    StartCoroutine(coroutine3);
                }
                if (Vertical < -1.5 && (Horizontal * Horizontal + Vertical * Vertical) <= 12)
                {
                    IEnumerator coroutine4 = MoveCoroutine4();
                    StartCoroutine(coroutine4);
                }
                if ((Horizontal * Horizontal + Vertical * Vertical) > 12)
                {
                    IEnumerator coroutine5 = MoveCoroutine5();
                    StartCoroutine(coroutine5);
                }

                /* ************************
                 * 　　　 player
                 * ***********************/
                this.GetComponent<Rigidbody>().AddForce(movement * force);

                //地面に立っている時は最大速度で立つようにする
                this.GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(this.GetComponent<Rigidbody>().velocity, maxSpeed);
            }
            else
            {
                // With no drag the force is zero and only the speed clamp acts, so the tank coasts
                // under physics.
                Vector3 movement = new Vector3(0.0f, 0.0f, 0.0f); // movement:動き

                /* ************************
                 * 　　　 player
                 * ***********************/
                this.GetComponent<Rigidbody>().AddForce(movement * force);

                //地面に立っている時は最大速度で立つようにする
                this.GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(this.GetComponent<Rigidbody>().velocity, maxSpeed);

            }


        }

    }
    /* ****************************************
     * 　　　　 Coroutine
     * ***************************************/
    private IEnumerator MoveCoroutine()
    {
        // Right pulse: exits if already running, otherwise vibrates 25 ms when right was also the
        // last completed direction and 35 ms if not.
        if (this.isRunning)
        {
            yield break;
        }
        this.isRunning = true;

        if (this.Vibe_R == true)
        {
            Vibration.Vibrate(25);
        }
        else { Vibration.Vibrate(35); }

        // Keeping isRunning set through this wait limits right pulses to one per 0.5 s, even
        // though FixedUpdate starts this every step.
        yield return new WaitForSeconds(0.5f);
        this.isRunning = false;
        this.Vibe_R = true;
        this.Vibe_L = false;
        this.Vibe_U = false;
        this.Vibe_D = false;
    }

    /// <summary>
    /// Left, up and down follow the same pattern, each with its own running flag and Vibe flag.
    /// </summary>
    private IEnumerator MoveCoroutine2()
    {
        if (this.isRunning2)
        {
            yield break;
        }
        this.isRunning2 = true;
        if (this.Vibe_L == true)
        {
            Vibration.Vibrate(25);
        }
        else { Vibration.Vibrate(35); }
        yield return new WaitForSeconds(0.5f);
        this.isRunning2 = false;
        this.Vibe_L = true;
        this.Vibe_R = false;
        this.Vibe_U = false;
        this.Vibe_D = false;
    }

    private IEnumerator MoveCoroutine3()
    {
        if (this.isRunning3)
        {
            yield break;
        }
        this.isRunning3 = true;
        if (this.Vibe_U == true)
        {
            Vibration.Vibrate(25);
        }
        else { Vibration.Vibrate(35); }
        yield return new WaitForSeconds(0.5f);
        this.isRunning3 = false;
        this.Vibe_U = true;
        this.Vibe_L = false;
        this.Vibe_R = false;
        this.Vibe_D = false;
    }

    private IEnumerator MoveCoroutine4()
    {
        if (this.isRunning4)
        {
            yield break;
        }
        this.isRunning4 = true;
        if (this.Vibe_D == true)
        {
            Vibration.Vibrate(25);
        }
        else { Vibration.Vibrate(35); }
        yield return new WaitForSeconds(0.5f);
        this.isRunning4 = false;
        this.Vibe_D = true;
        this.Vibe_R = false;
        this.Vibe_L = false;
        this.Vibe_U = false;
    }

    /// <summary>
    /// Strong push: a 35 ms pulse after 0.1 s, then the Engine clip 0.1 s later. The flag clears
    /// right after, so this can restart about every 0.2 s while the push lasts.
    /// </summary>
    private IEnumerator MoveCoroutine5()
    {
        if (this.isRunning5)
        {
            yield break;
        }
        this.isRunning5 = true;
        yield return new WaitForSeconds(0.1f);
        Vibration.Vibrate(35);
        yield return new WaitForSeconds(0.1f);
        this.Source2.PlayOneShot(this.Engine);
        this.isRunning5 = false;
    }
}
