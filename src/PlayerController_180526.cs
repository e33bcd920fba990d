/*
 * Builds the player tank in Start from prefabs chosen through Plans. Update turns the hull toward
 * its horizontal velocity and the turret toward the look touchpad's drag. FixedUpdate pushes the
 * Rigidbody from the move touchpad's axes unless the Player's PlayerHealth reports Damage. Each
 * physics step also starts vibration coroutines chosen by direction and strength. Each coroutine
 * holds its own isRunning flag for its whole run, so a direction vibrates at most about once per
 * 1.1 s and the strong push about once per 0.6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class PlayerController_180526 : MonoBehaviour
{
    /// <summary>
    /// Replaced in Start by the instantiated turret's transform. UpdateTurret rotates it and
    /// PlayerShotShell reads it.
    /// </summary>
    public Transform turret; // 本体が持っている回転させたいタレットを登録する

    /// <summary>
    /// Set in Start to a copy of the prefab's Muzzle child, parented to the turret.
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
    /// <summary>
    /// Replaced in Start by this object's own AudioSource.
    /// </summary>
    public AudioSource Source;

    /// <summary>
    /// Aim restored when the look pad is released. It is saved on each turning frame before the
    /// turret moves.
    /// </summary>
    Quaternion toRotation;
    public GameObject TurretBody2;
    public GameObject Gun2;

    public Renderer TurretBody_r;
    public Renderer TurretBody_r_o;

    public GameObject TurnAndLookTouchpad;
    public GameObject MoveTouchpad;

    /// <summary>
    /// Each flag gates one coroutine for its whole run. In order they cover right, left, up, down
    /// and the strong push.
    /// </summary>
    public bool isRunning;
    public bool isRunning2;
    public bool isRunning3;
    public bool isRunning4;
    public bool isRunning5;

    /// <summary>
    /// force scales the clamped axes, and maxSpeed caps speed after each push. maxAngularVelocity
    /// is the hull turn rate in degrees per second and also the turret's Slerp factor.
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

        Source = GetComponent<AudioSource>();

        this.isRunning = false;
        this.isRunning2 = false;
        this.isRunning3 = false;
        this.isRunning4 = false;
        this.isRunning5 = false;


        N_TankBody = Resources.Load("TankBody_1N") as GameObject;
        N_Turret = Resources.Load("Turret_1N") as GameObject;


        // Only the tank body from Plans decides the branch. When it is present, the turret comes
        // from Plans too; otherwise both defaults loaded above are used.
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

        // The hull spawns at Player's pose and is parented to Player. A prefab without a TankBody
        // child makes .gameObject throw.
        TankBody1 = (GameObject)Instantiate(TankBody, Player.transform.position, Player.transform.rotation);
        Tank_Body = TankBody1.transform.Find("TankBody").gameObject;
        TankBody1.transform.parent = Player.transform;

        // The turret spawns at the same pose, and its TurretBody child is kept in Turret_Body.
        GameObject Turret2 = (GameObject)Instantiate(Turret, Player.transform.position, Player.transform.rotation);
        Turret_Body = Turret2.transform.Find("TurretBody").gameObject;
        turret = Turret2.transform;
        toRotation = turret.rotation;

        GameObject muzzlePos = Turret2.transform.Find("Muzzle").gameObject; // 親を指定してやる
        // The copied Muzzle, parented to the turret, becomes the firing point.
        GameObject newMuzzlePos = (GameObject)Instantiate(muzzlePos, muzzlePos.transform.position, muzzlePos.transform.rotation);
        newMuzzlePos.transform.parent = Turret2.transform;

        muzzle = newMuzzlePos.transform;
    }

    /* ********************************
     * 　　　　　　 Update
     * ********************************/
    void Update()
    {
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
            // a near-zero vector from drift or a fall.
            return;
        }

        Vector3 forward = new Vector3(velocity.x, 0, velocity.z);
        Quaternion rotation = Quaternion.LookRotation(forward);
        // Turns at most maxAngularVelocity * deltaTime degrees, which is 6 at 60 frames per second
        // with the default.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxAngularVelocity * Time.deltaTime);

    }


    /* ********************************
     * 　　　　　　UpdateTurret
     * ********************************/
    void UpdateTurret()
    {
        GameObject touchObj = TurnAndLookTouchpad;
        RectTransform rt = touchObj.GetComponent<RectTransform>();
        TouchPad tp = touchObj.GetComponent<TouchPad>();

        var turnAndLook = tp.Fire;
        var turnAndLookX = CrossPlatformInputManager.GetAxis("Mouse X");
        var turnAndLookY = CrossPlatformInputManager.GetAxis("Mouse Y");

        Vector3 target = new Vector3(turnAndLookX, turnAndLookY, 0);
        // Axis X maps to world X and axis Y to world Z.
        Vector3 forward = new Vector3(turnAndLookX, 0, turnAndLookY);

        var pos = rt.localPosition;
        var posX = pos.x;
        var posY = pos.y;

        // Turns only while dragging with a summed absolute axis above 20. For example, 15 and -8
        // gives 23 and turns, while 10 and 5 gives 15 and does not.
        if (Mathf.Abs(turnAndLookX) + Mathf.Abs(turnAndLookY) > 20 && tp.m_Dragging == true)
        {
            toRotation = turret.rotation;
            Quaternion turnRotation = Quaternion.LookRotation(forward);
            // Slerp clamps its factor to 1, so any frame longer than about 2.8 ms makes the turret
            // jump straight to the drag direction.
            turret.rotation = Quaternion.Slerp(turret.rotation, turnRotation, maxAngularVelocity * Time.deltaTime);
        }

        if (tp.m_Dragging == false)
        {
            // Releasing the pad puts the turret back at the rotation it had before its last
            // turning frame.
            turret.rotation = toRotation;
        }

    }


    /* ********************************
     * 　　　　　 FixedUpdate
     * ********************************/
    void FixedUpdate()
    {
        PlayerHealth status = Player.GetComponent<PlayerHealth>();

        // While PlayerHealth flashes a hit, no input, force or speed clamp is applied.
        if (!status.Damage)
        {
            var Horizontal = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            var Vertical = CrossPlatformInputManager.GetAxisRaw("Vertical");

            var MoveTouchObj = MoveTouchpad;
            TouchPad MoveTP = MoveTouchObj.GetComponent<TouchPad>();

            if (MoveTP.m_Dragging == true)
            {

                /* ************************
                 * 　　　Debugコード
                 * ***********************/
                if (Horizontal > 10)
                {
                    Horizontal = 0;
                    Vertical = 0;
                }

                if (Horizontal > 4 && Horizontal <= 10) { Horizontal = 4; }

                if (Horizontal < -4) { Horizontal = -4; }

                if (Vertical > 4) { Vertical = 4; }

                Vector3 movement = new Vector3(Horizontal, 0.0f, Vertical); // movement:動き


                // A squared length of 4.2 splits gentle from strong. H 1 and V 1 (2) starts the
                // right and up pulses, H 0.1 starts none, and H 2 and V 1 (5) starts only
                // MoveCoroutine5.
                if (Horizontal > 0.2 && (Horizontal * Horizontal + Vertical * Vertical) <= 4.2)
                {
                    IEnumerator coroutine = MoveCoroutine();
                    StartCoroutine(coroutine);
                }
                if (Horizontal < -0.2 && (Horizontal * Horizontal + Vertical * Vertical) <= 4.2)
                {
                    IEnumerator coroutine2 = MoveCoroutine2();
                    StartCoroutine(coroutine2);
                }
                if (Vertical > 0.2 && (Horizontal * Horizontal + Vertical * Vertical) <= 4.2)
                {
                    IEnumerator coroutine3 = MoveCoroutine3();
                    StartCoroutine(coroutine3);
                }
                if (Vertical < -0.2 && (Horizontal * Horizontal + Vertical * Vertical) <= 4.2)
                {
                    IEnumerator coroutine4 = MoveCoroutine4();
                    StartCoroutine(coroutine4);
                }
                if ((Horizontal * Horizontal + Vertical * Vertical) > 4.2)
                {
                    IEnumerator coroutine5 = MoveCoroutine5();
                    StartCoroutine(coroutine5);
                }

                /* ************************
                 * 　　　 Player動作
                 * ***********************/
                this.GetComponent<Rigidbody>().AddForce(movement * force);

                //地面に立っている時は最大速度で立つようにする
                this.GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(this.GetComponent<Rigidbody>().velocity, maxSpeed);
            }

            else
            {
                // With no drag the force is zero and only the speed clamp acts.
                Vector3 movement = new Vector3(0.0f, 0.0f, 0.0f); // movement:動き

                /* ************************
                 * 　　　 Player動作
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
        // Exits at once if already running. Otherwise it vibrates 30 ms after 0.1 s and keeps its
        // flag one more second, so this direction pulses at most once per 1.1 s. The next three
        // coroutines repeat this for left, up and down.
        if (this.isRunning)
        {
            yield break;
        }
        this.isRunning = true;
        yield return new WaitForSeconds(0.1f);
        Vibration.Vibrate(30);
        yield return new WaitForSeconds(1);
        this.isRunning = false;
    }

    private IEnumerator MoveCoroutine2()
    {
        if (this.isRunning2)
        {
            yield break;
        }
        this.isRunning2 = true;
        yield return new WaitForSeconds(0.1f);
        Vibration.Vibrate(30);
        yield return new WaitForSeconds(1);
        this.isRunning2 = false;
    }

    private IEnumerator MoveCoroutine3()
    {
        if (this.isRunning3)
        {
            yield break;
        }
        this.isRunning3 = true;
        yield return new WaitForSeconds(0.1f);
        Vibration.Vibrate(30);
        yield return new WaitForSeconds(1);
        this.isRunning3 = false;
    }

    private IEnumerator MoveCoroutine4()
    {
        if (this.isRunning4)
        {
            yield break;
        }
        this.isRunning4 = true;
        yield return new WaitForSeconds(0.1f);
        Vibration.Vibrate(30);
        yield return new WaitForSeconds(1);
        this.isRunning4 = false;
    }

    private IEnumerator MoveCoroutine5()
    {
        if (this.isRunning5)
        {
            yield break;
        }
        // Strong-push pulse: the same 30 ms vibration, but the flag is released after 0.5 s.
        this.isRunning5 = true;
        yield return new WaitForSeconds(0.1f);
        Vibration.Vibrate(30);
        yield return new WaitForSeconds(0.5f);
        this.isRunning5 = false;
    }
}
