/*
 * Manages boss health, the damage flash, the mid-fight phase change and defeat. Start hides the
 * win label, turns off the part colliders, caches the part rigidbodies, and after BOSS_wait
 * seconds moves the boss to (0, BOSS_POS_Y, BOSS_POS_Z). Each qualifying collision costs one HP
 * unless DamageCoroutine is running, because its Damage flag gives 0.5 s of invulnerability. At
 * exactly 15 HP the second phase is signalled once to BOSSShott. At 0 HP, or on touching
 * Dead_Plane, DeadCoroutine frees the parts to physics, notifies Score, M_Camera and PAUSE, and
 * then deactivates the boss.
 */
using System.Collections;
using UnityEngine;

public class DestroyBOSS_T : MonoBehaviour     //ボス初期設定　被弾後リアクション
{
    public GameObject effectPrefab;
    public GameObject effectPrefab2;
    public GameObject ShottShell;
    public AudioClip bomb2;
    public AudioSource Source2;     //他AudioSource
    public AudioSource Source;     // AudioSourceコンポーネント格納用
    public AudioClip kan;         //被弾SE音
    public AudioClip pan;         //破棄SE音
    public AudioClip ChargeUp;

    private Renderer _renderer;
    public GameObject TankBody;          //船体
    public GameObject TurretBody;        //砲塔
    public GameObject Gun;               //砲身
    private Rigidbody rb_Ta;          //各オブジェクトの重力ON
    private Rigidbody rb_Tu;
    private Rigidbody rb_Gu;
    public bool Damage;
    public int objectHP;              //HP管理
    public bool BOSS_live;            //ボス生存確認
    public int BOSS_wait;             //待機時間
    public GameObject M_Camera;       //カメラ
    public GameObject WinLabel;       //戦闘終了勝利表示
    public int BOSS_POS_Z;         //初期位置 Z
    public int BOSS_POS_Y;     //初期高度
    public GameObject Dead_Plane;     //奈落
    public GameObject Score;          //ボス撃破時加点
    public bool Charge;              //ボス後半戦
    public GameObject PAUSE;          //NEXT
    public GameObject BOSSShott;      //ShottBoss

    // Use this for initialization
    void Start()
    {
        Source = GetComponent<AudioSource>();          //起動時のみ　AudioSourceコンポーネント取得
        Damage = false;

        BOSS_live = true;

        WinLabel.SetActive(false);

        // Part colliders stay off while the boss is whole; DeadCoroutine turns them on when it
        // breaks apart.
        TankBody.GetComponent<BoxCollider>().enabled = false;
        TurretBody.GetComponent<BoxCollider>().enabled = false;
        Gun.GetComponent<BoxCollider>().enabled = false;

        rb_Ta = TankBody.GetComponent<Rigidbody>();
        rb_Tu = TurretBody.GetComponent<Rigidbody>();
        rb_Gu = Gun.GetComponent<Rigidbody>();

        IEnumerator coroutine = BOSSwait();
        StartCoroutine(coroutine);
    }

    IEnumerator BOSSwait()
    {
        yield return new WaitForSeconds(BOSS_wait);
        // The position fields are ints, so the boss lands on whole-number Y and Z coordinates,
        // with X always 0.
        gameObject.transform.position = new Vector3(0, BOSS_POS_Y, BOSS_POS_Z);
    }

    void OnCollisionEnter(Collision other)   //衝突判定
    {
        // Shell hits count at any speed; only Object and Enemy collisions need the speed check
        // below.
        if (other.gameObject.tag == "Shell")     //shell判定
        {
            Source.PlayOneShot(kan);
            // While Damage is true, a hit still plays the sound but costs no HP, so a burst of
            // shells within 0.5 s removes only one point.
            if (!Damage)
            {
                --objectHP;
                GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
                Destroy(effect, 2.0f);

                IEnumerator coroutine = DamageCoroutine();
                StartCoroutine(coroutine);
            }
        }

        // Object and Enemy collisions hurt only above 60 units/s of relative speed, so ordinary
        // bumps are ignored.
        if (other.relativeVelocity.magnitude > 60f)
        {
            if (other.gameObject.tag == "Object")     //object判定
            {
                Source.PlayOneShot(kan);
                if (!Damage)
                {
                    --objectHP;
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
                    Destroy(effect, 2.0f);

                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);

                }
            }
            if (other.gameObject.tag == "Enemy")     //Enemy判定
            {
                Source.PlayOneShot(kan);
                if (!Damage)
                {
                    --objectHP;
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
                    Destroy(effect, 2.0f);

                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);

                }
            }
        }

        // The HP check runs after every collision, including ones that did no damage, such as
        // resting contacts.
        if (objectHP > 0)
        {
            // HP drops by one per hit, so it passes through 15: a hit taking HP from 16 to 15
            // fires the message, and Charge keeps later collisions at 15 from firing it again.
            if (objectHP == 15 && !Charge)
            {
                Source2.PlayOneShot(ChargeUp);
                Charge = true;

                BOSSShott.gameObject.SendMessage("HalfDeadMessage");
            }
        }
        else
        {
            // This branch runs for any collision that ends with HP at or below zero.
            GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);  //エフェクト再生
            Destroy(effect, 2.0f);
            Source2.PlayOneShot(bomb2); //破棄時SE音再生
            GetComponent<Rigidbody>().velocity = Vector3.zero;           //慣性遮断
            BOSS_live = false;

            IEnumerator coroutine = DeadCoroutine();
            StartCoroutine(coroutine);
        }

        // A fall onto Dead_Plane forces HP to 0 and starts DeadCoroutine directly, without the
        // explosion effect or the BOSS_live change in the branch above.
        if (other.gameObject == Dead_Plane)       //奈落落下
        {
            objectHP = 0;
            IEnumerator coroutine = DeadCoroutine();
            StartCoroutine(coroutine);
        }

    }

    /// <summary>
    /// DeadCoroutine lets the parts fall by making them non-kinematic, turning their colliders on
    /// and clearing their constraints. It turns off the boss's own collider, sends the defeat
    /// messages and shows WinLabel. After 0.5 s it tells PAUSE to advance and deactivates the boss.
    /// </summary>
    IEnumerator DeadCoroutine()
    {
        Source2.PlayOneShot(pan); //破棄時SE音再生
        rb_Ta.isKinematic = false;               //kinematic解除
        rb_Tu.isKinematic = false;               //kinematic解除
        rb_Gu.isKinematic = false;               //kinematic解除

        TankBody.GetComponent<BoxCollider>().enabled = true;
        TurretBody.GetComponent<BoxCollider>().enabled = true;
        Gun.GetComponent<BoxCollider>().enabled = true;

        rb_Ta.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Tu.constraints = RigidbodyConstraints.None;    //重力ON
        rb_Gu.constraints = RigidbodyConstraints.None;   //重力ON

        GetComponent<BoxCollider>().enabled = false;

        // The score receiver gets a combo value of 0 with the defeat message.
        int ComboScore = 0;
        Score.SendMessage("BOSSDeadMessage", ComboScore);
        M_Camera.SendMessage("BOSSDeadMessage");        //ボス撃破メッセージ送信

        WinLabel.SetActive(true);

        // The 0.5 s wait must come before SetActive(false), because deactivating the object stops
        // its coroutines.
        yield return new WaitForSeconds(0.5f);

        PAUSE.SendMessage("NEXTMessage");

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Tints all three parts red for 0.5 s and holds Damage true for that time, then puts the saved
    /// materials back.
    /// </summary>
    IEnumerator DamageCoroutine()
    {
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();     //色変更
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();     //色変更
        Renderer Gun_r = Gun.GetComponent<Renderer>();     //色変更

        // The copies keep the colours from before the hit, so the red tint can be undone later.
        Material originalTankBody = new Material(TankBody_r.material);          //色戻すように取得
        Material originalTurretBody = new Material(TurretBody_r.material);          //色戻すように取得
        Material originalGun = new Material(Gun_r.material);          //色戻すように取得

        TankBody_r.material.EnableKeyword("_Color");         　//色変更
        TurretBody_r.material.EnableKeyword("_Color");         　//色変更
        Gun_r.material.EnableKeyword("_Color");         　//色変更

        TankBody_r.material.SetColor("_Color", new Color(1f, 0f, 0f));           //変更色:赤
        TurretBody_r.material.SetColor("_Color", new Color(1f, 0f, 0f));           //変更色:赤
        Gun_r.material.SetColor("_Color", new Color(1f, 0f, 0f));           //変更色:赤

        Damage = true;

        yield return new WaitForSeconds(0.5f);

        // The red per-renderer material instances are destroyed before the saved copies are
        // assigned back.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;                   //色戻す
        TurretBody_r.material = originalTurretBody;                   //色戻す
        Gun_r.material = originalGun;                   //色戻す

        // Clearing Damage lets the next hit cost HP again.
        Damage = false;

    }

}
