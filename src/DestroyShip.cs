/*
 * Handles hits on a ship made of three parts and the ship's destruction. Start hides the wreck
 * object Ship1, turns off the part colliders and caches the part rigidbodies. A "Shell" hit, or an
 * "Enemy" collision faster than 60 units/s, costs one HP unless the damage flash is running. Above
 * zero HP the hit shows the small effect. At zero or below, the parts are freed to physics, Ship1
 * appears, TankBody is detached, Enemy_Count is told once, and this object is destroyed 1 s later.
 * DamageCoroutine owns both the Damage flag and the red flash.
 */
using System.Collections;
using UnityEngine;

public class DestroyShip : MonoBehaviour     //被弾判定　HP０以下で貨物船破壊
{
    public GameObject effectPrefab;
    public GameObject effectPrefab2;
    public AudioSource Source2;     //他AudioSource
    public AudioClip bomb2;
    public AudioSource Source;      // AudioSourceコンポーネント格納用
    public AudioClip kan;           //被弾SE音
    public GameObject Ship1;        //残る船体
    private Renderer _renderer;
    public GameObject TankBody;
    public GameObject TurretBody;
    public GameObject Gun;
    public bool Damage;
    bool Dead;                      //Ez消去タイミング
    public int objectHP;            //ドローン耐久力
    private Rigidbody rb_Ta;          //各オブジェクトの重力ON
    private Rigidbody rb_Tu;
    private Rigidbody rb_Gu;
    public GameObject Enemy_Count;

    // Use this for initialization
    void Start()
    {
        // Ship1 stays hidden until the ship is destroyed.
        Ship1.SetActive(false);         //ドローン機体非活性化

        Source = GetComponent<AudioSource>();          //起動時のみ　AudioSourceコンポーネント取得
        Damage = false;               //被弾判定
        Dead = false;

        TankBody.GetComponent<BoxCollider>().enabled = false;
        TurretBody.GetComponent<BoxCollider>().enabled = false;
        Gun.GetComponent<BoxCollider>().enabled = false;

        rb_Ta = TankBody.GetComponent<Rigidbody>();
        rb_Tu = TurretBody.GetComponent<Rigidbody>();
        rb_Gu = Gun.GetComponent<Rigidbody>();

    }

    void OnCollisionEnter(Collision other)   //衝突判定
    {
        if (other.gameObject.tag == "Shell")     //射撃弾判定
        {
            Source.PlayOneShot(kan);
            if (!Damage)
            {
                --objectHP;  //Hp減る
                // StartCoroutine runs DamageCoroutine up to its first yield at once, so Damage is
                // already true by the HP check, and further hits in this 0.5 s window are ignored.
                IEnumerator coroutine = DamageCoroutine();
                StartCoroutine(coroutine);

                // With objectHP 3, the first two hits leave 2 and 1 and show effectPrefab; the
                // third leaves 0 and takes the destruction branch.
                if (objectHP > 0)      //HP０超えてたらまだ生存
                {
                    //effectPrefab はGameObject型の変数
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
                    Destroy(effect, 2.0f);
                }
                else                    //余命０で破棄カウントダウン
                {
                    GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);  //エフェクト再生
                    Destroy(effect, 2.0f);
                    Source2.PlayOneShot (bomb2); //破棄時SE音再生

                    rb_Ta.isKinematic = false;               //kinematic解除
                    rb_Tu.isKinematic = false;               //kinematic解除
                    rb_Gu.isKinematic = false;               //kinematic解除

                    TankBody.GetComponent<BoxCollider>().enabled = true;
                    TurretBody.GetComponent<BoxCollider>().enabled = true;
                    Gun.GetComponent<BoxCollider>().enabled = true;

                    rb_Ta.constraints = RigidbodyConstraints.None;   //重力ON
                    rb_Tu.constraints = RigidbodyConstraints.None;    //重力ON
                    rb_Gu.constraints = RigidbodyConstraints.None;   //重力ON

                    Ship1.SetActive(true);       //破棄時破綻した船体

                    // Turns off this object's own collider for the 1 s before it is destroyed.
                    GetComponent<BoxCollider>().enabled = false;                //どうせ消えるのでここで切っておく

                    // TankBody is lowered 2 units on Y before it is left behind.
                    TankBody.transform.position = TankBody.transform.position + new Vector3(0f, -2f, 0f);     //残す本体埋まるの回避

                    // Destroying a GameObject also destroys its children, so detaching TankBody
                    // lets it outlast the destroy below.
                    TankBody.transform.parent = null;      //親から離して探査中

                    // The Dead latch sends the kill report once, even if the destruction branch
                    // runs again during the remaining second; a null Enemy_Count skips the report.
                    if(Enemy_Count != null && !Dead)
                    {
                        Enemy_Count.SendMessage("EnemyDeadMessage");
                        Dead = true;
                    }
                    

                    // The destroy is delayed 1 s so the effects, sound and falling parts can play
                    // first.
                    Destroy(gameObject, 1f);   //1秒後にオブジェクト破棄
                }
            }
        }

        // An Enemy collision needs more than 60 units/s of relative speed to count; slower
        // contacts do nothing.
        if (other.relativeVelocity.magnitude > 60f)
        {
            if (other.gameObject.tag == "Enemy")     //Enemy判定
            {
                Source.PlayOneShot(kan);
                if (!Damage)
                {

                    // The flash starts before the decrement here, and the flag is set just the
                    // same before the HP check.
                    IEnumerator coroutine = DamageCoroutine();
                    StartCoroutine(coroutine);

                    --objectHP;  //Hp減る

                    if (objectHP > 0)      //HP０超えてたらまだ生存
                    {
                        //effectPrefab はGameObject型の変数
                        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
                        Destroy(effect, 2.0f);
                    }
                    else                    //余命０で破棄カウントダウン
                    {
                        GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);  //エフェクト再生
                        Destroy(effect, 2.0f);
                        Source2.PlayOneShot(bomb2); //破棄時SE音再生

                        rb_Ta.isKinematic = false;               //kinematic解除
                        rb_Tu.isKinematic = false;               //kinematic解除
                        rb_Gu.isKinematic = false;               //kinematic解除

                        TankBody.GetComponent<BoxCollider>().enabled = true;
                        TurretBody.GetComponent<BoxCollider>().enabled = true;
                        Gun.GetComponent<BoxCollider>().enabled = true;

                        rb_Ta.constraints = RigidbodyConstraints.None;   //重力ON
                        rb_Tu.constraints = RigidbodyConstraints.None;    //重力ON
                        rb_Gu.constraints = RigidbodyConstraints.None;   //重力ON

                        Ship1.SetActive(true);       //破棄時破綻した船体

                        GetComponent<BoxCollider>().enabled = false;                //どうせ消えるのでここで切っておく

                        TankBody.transform.position = TankBody.transform.position + new Vector3(0f, -2f, 0f);     //残す本体埋まるの回避

                        TankBody.transform.parent = null;      //親から離して探査中

                        if (Enemy_Count != null&&!Dead)
                        {
                            Enemy_Count.SendMessage("EnemyDeadMessage");
                            Dead = true;
                        }

                        Destroy(gameObject, 1f);   //1秒後にオブジェクト破棄
                    }


                }
            }
        }

    }

    /// <summary>
    /// Tints the three parts red, sets Damage for 0.5 s, then restores the saved materials and
    /// clears the flag.
    /// </summary>
    IEnumerator DamageCoroutine()
    {
        Renderer TankBody_r = TankBody.GetComponent<Renderer>();     //色変更
        Renderer TurretBody_r = TurretBody.GetComponent<Renderer>();     //色変更
        Renderer Gun_r = Gun.GetComponent<Renderer>();     //色変更

        // The copies keep the colours from before the hit so they can be restored after the flash.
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

        // The red per-renderer instances are destroyed before the copies are assigned back.
        Destroy(TankBody_r.material);
        Destroy(TurretBody_r.material);
        Destroy(Gun_r.material);
        TankBody_r.material = originalTankBody;                   //色戻す
        TurretBody_r.material = originalTurretBody;                   //色戻す
        Gun_r.material = originalGun;                   //色戻す

        // Once Damage is false, the next Shell or fast Enemy hit costs HP again.
        Damage = false;

    }
}
