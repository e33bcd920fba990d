/*
 * Drives a touch-controlled ship. FixedUpdate turns the move touchpad's clamped axes into force on
 * the Rigidbody and caps its speed, while Update turns the hull toward its ground velocity and
 * aims the turret from the look touchpad. Movement is skipped entirely while PlayerHealth reports
 * Damage. Firing spawns a bullet at the muzzle at most once per attackInterval. Five coroutines,
 * each guarded by its own isRunning flag, give vibration pulses by stick direction, so a held
 * stick does not retrigger them on every step.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerController_old : MonoBehaviour
{
    // 砲塔のTransform
    public Transform turret;

    // 砲口のTransform
    public Transform muzzle;

    // 弾丸のPrefab
    public GameObject bulletPrefab;


    /// <summary>
    /// Bit mask with only the Ground layer's bit set, built in Start.
    /// </summary>
    int groundLayerMask;

    //　前回攻撃時の時間
    float lastAttackTime = 0f;

    public GameObject Player;

    // 攻撃のエフェクト
    public GameObject effectPrefab1;
    public AudioClip cannon1;
    public AudioSource Source; // AudioSource

    public AudioSource Source2; // AudioSource
    public AudioClip Charge; // AudioClip（インスペクタから登録）
    /// <summary>
    /// True from the first frame of a qualifying drag until the look touchpad is released; it gates
    /// the charge sound.
    /// </summary>
    bool isCharging;

    /// <summary>
    /// Turret rotation to restore on release. It is refreshed just before each aiming step, so it
    /// holds the rotation from the start of the last aimed frame.
    /// </summary>
    Quaternion toRotation;

    //機体回転用
    public GameObject TurretBody2;
    public GameObject Gun2;
    public Renderer TurretBody_r;
    public Renderer TurretBody_r_o;

    //タッチパッド
    public GameObject TurnAndLookTouchpad;
    public GameObject MoveTouchpad;

    //押してたら押せないようにする
    public bool isRunning;
    public bool isRunning2;
    public bool isRunning3;
    public bool isRunning4;
    public bool isRunning5;

    //Generator
    public GameObject BulletGenerator;
    public BulletGenerator sc_BulletGenerator;

    // 船の加速度
    public float force = 100f;

    // 船の最大角速度
    public float maxAngularVelocity = 360f;

    // 攻撃する間隔
    public float attackInterval = 0.8f;

    // 船の最高速度
    public float maxSpeed = 30.0f;

    // Use this for initialization
    void Start()
    {
        // Rayを飛ばすときのLayerMask
        groundLayerMask = 1 << LayerMask.NameToLayer("Ground");

        Source = GetComponent<AudioSource>();
        isRunning = false;
        isRunning2 = false;
        isRunning3 = false;
        isRunning4 = false;
        isRunning5 = false;
        // Starting from the scene rotation means a release without any aiming leaves the turret
        // where it was.
        toRotation = turret.rotation;

    }

    // Update is called once per frame
    void Update()
    {
        UpdateTank();
        UpdateTurret();
    }

    // 船の向きを更新
    void UpdateTank()
    {
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        // Below 1 unit per second across the ground the heading is kept, which also keeps
        // LookRotation off a zero vector.
        if (velocity.x * velocity.x + velocity.z * velocity.z < 1.0f)
        {
            return;
        }

        // 進行方向ベクトルを求める
        // 降下中に旋回をしないように上下方向の成分は無視する
        Vector3 dir = new Vector3(velocity.x, 0f, velocity.z);

        // 指定方向を向くためのQuaternionを作る
        Quaternion rotation = Quaternion.LookRotation(dir);

        // 現在のクォータニオンと特定方向に回転するクォータニオンとの間を補間し、小さい角度の回転を行う
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxAngularVelocity * Time.deltaTime);
    }

    // 砲塔の向きを更新
    void UpdateTurret()
    {
        var FireObj = TurnAndLookTouchpad;
        var TurnTouchPadRect = FireObj.GetComponent<RectTransform>();
        var touchPad = FireObj.GetComponent<TouchPad>();
        bool Fire = touchPad.Fire;

        var x = CrossPlatformInputManager.GetAxis("Mouse X");
        var y = CrossPlatformInputManager.GetAxis("Mouse Y");

        Vector3 vec = new Vector3(x, y, 0f);
        Vector3 vec2 = new Vector3(x, 0f, y);

        var objPos = TurnTouchPadRect.localPosition;
        var objPos_v = objPos.x;
        var objPos_h = objPos.y;

        // Aims only on a real drag: each axis must be under 160 and their absolute sum over 20.
        // For example, x=15 and y=10 qualifies (sum 25), while x=8 and y=8 does not (sum 16).
        if (Mathf.Abs(x) < 160 && Mathf.Abs(y) < 160 && (Mathf.Abs(x) + Mathf.Abs(y)) > 20 && touchPad.m_Dragging == true)
        {

            toRotation = turret.rotation;
            // The charge sound starts once per drag, not again each frame.
            if (!isCharging) Source2.PlayOneShot(Charge);
            isCharging = true;

            // Mouse X maps to world x and Mouse Y to world z. Slerp clamps its factor to 1, so
            // with the default 360 any frame longer than about 2.8 ms snaps the turret to this
            // rotation at once.
            Quaternion rotation = Quaternion.LookRotation(vec2);
            // 現在のクォータニオンと特定方向に回転するクォータニオンとの間を補間し、小さい角度の回転を行う
            turret.rotation = Quaternion.Slerp(turret.rotation, rotation, maxAngularVelocity * Time.deltaTime);

        }

        // Releasing the drag puts the turret back to the rotation saved before the last aiming
        // step and rearms the charge sound.
        if (touchPad.m_Dragging == false)
        {
            turret.rotation = toRotation;
            isCharging = false;

        }

        // Fire comes from the look touchpad. With attackInterval 0.8, a shot at t=2.0 blocks the
        // next one until Time.time passes 2.8.
        if (Fire && Time.time > (lastAttackTime + attackInterval))
        {
            // 弾丸を生成
            Instantiate(bulletPrefab, muzzle.position, muzzle.rotation);

            // 時間を記録する
            lastAttackTime = Time.time;

            Source.PlayOneShot(cannon1);

        }

    }

    void FixedUpdate()
    {
        var playerHealth = Player.GetComponent<PlayerHealth>();

        // While Damage is true, no force is added and the speed cap is not applied either.
        if (playerHealth.Damage == false)
        {
            // These are raw, unsmoothed axes, and the thresholds up to 10 below handle values well
            // beyond ±1.
            float x = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            float z = CrossPlatformInputManager.GetAxisRaw("Vertical");
            var moveTouchPad = MoveTouchpad.GetComponent<TouchPad>();

            if (moveTouchPad.m_Dragging == true)
            {

                //　スティックの入力量が10より大きいと動けなくする
                if (x > 10)
                {
                    x = 0;
                    z = 0;
                }

                //入力量を4までに制限する
                if (x > 4 && x <= 10)
                {
                    // Only x is bounded on both sides; z is capped at 4 above but has no lower
                    // bound, so a z of -9 passes through.
                    x = 4;
                }
                if (x < -4)
                {
                    x = -4;
                }
                if (z > 4)
                {
                    z = 4;
                }

                //　スティックの入力量をWorld座標に変換
                Vector3 movement = new Vector3(x, 0, z);

                // A squared length of 4.2 separates gentle from hard input. For example, x=1, z=1
                // gives 2 and starts both the right and forward pulses, while x=4, z=1 gives 17
                // and starts only MoveCoroutine5.
                if (x > 0.2 && x * x + z * z <= 4.2)
                {

                    // Starting this on every physics step is harmless while its flag is set,
                    // because each new copy exits at once.
                    StartCoroutine(MoveCoroutine());
                }

                if (x < -0.2 && x * x + z * z <= 4.2)
                {

                    StartCoroutine(MoveCoroutine2());

                }


                if (z > 0.2 && x * x + z * z <= 4.2)
                {

                    StartCoroutine(MoveCoroutine3());


                }
                if (z < -0.2 && x * x + z * z <= 4.2)
                {


                    StartCoroutine(MoveCoroutine4());

                }


                if (x * x + z * z > 4.2)
                {

                    StartCoroutine(MoveCoroutine5());

                }

                //　Rigidbodyに力を加える
                GetComponent<Rigidbody>().AddForce(movement * force);
                // The clamp caps the speed at maxSpeed across all three axes, vertical included.
                GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, maxSpeed);

            }
            else
            {

                //　スティックの入力量をWorld座標に変換
                Vector3 movement = new Vector3(0f, 0f, 0f);

                //　Rigidbodyに力を加える
                GetComponent<Rigidbody>().AddForce(movement * force);
                // With no drag the zero force adds nothing, so only the speed cap has any effect.
                GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, maxSpeed);
            }
        }
    }

    /// <summary>
    /// Claims isRunning at once so that overlapping starts bail out, calls Vibration.Vibrate(30)
    /// after 0.1 s, then holds the flag one more second, so a held stick pulses about every 1.1 s.
    /// </summary>
    IEnumerator MoveCoroutine()
    {
        if (isRunning)
        {
            yield break;

        }

        isRunning = true;

        yield return new WaitForSeconds(0.1f);

        Vibration.Vibrate(30);

        yield return new WaitForSeconds(1);

        isRunning = false;


    }
    /// <summary>
    /// Same pattern as MoveCoroutine, for leftward input and guarded by isRunning2.
    /// </summary>
    IEnumerator MoveCoroutine2()
    {
        if (isRunning2)
        {
            yield break;

        }

        isRunning2 = true;

        yield return new WaitForSeconds(0.1f);

        Vibration.Vibrate(30);

        yield return new WaitForSeconds(1);

        isRunning2 = false;


    }
    IEnumerator MoveCoroutine3()
    {
        if (isRunning3)
        {
            yield break;

        }

        isRunning3 = true;

        yield return new WaitForSeconds(0.1f);

        Vibration.Vibrate(30);

        yield return new WaitForSeconds(1);

        isRunning3 = false;


    }
    IEnumerator MoveCoroutine4()
    {
        if (isRunning4)
        {
            yield break;

        }

        isRunning4 = true;

        yield return new WaitForSeconds(0.1f);

        Vibration.Vibrate(30);

        yield return new WaitForSeconds(1);

        isRunning4 = false;


    }
    /// <summary>
    /// Pulse for hard input: its flag is held only 0.5 s after vibrating, so it repeats about every
    /// 0.6 s, faster than the directional pulses.
    /// </summary>
    IEnumerator MoveCoroutine5()
    {
        if (isRunning5)
        {
            yield break;

        }

        isRunning5 = true;

        yield return new WaitForSeconds(0.1f);

        Vibration.Vibrate(30);

        yield return new WaitForSeconds(0.5f);

        isRunning5 = false;


    }
}
