/*
 * Collapses a three-floor tower as soon as it starts, with no hit or HP logic. Start turns off the
 * colliders of the three floors and their twelve walls, caches the fifteen rigidbodies, shows
 * Groud, and starts DeadCoroutine. After 0.1 s the coroutine plays the explosion effect and sound,
 * then lets every piece fall by making it non-kinematic, turning its collider on and clearing its
 * constraints. One second later it hides Groud, and the tower is destroyed a second after that.
 */
using System.Collections;
using UnityEngine;

public class DestroyTower : MonoBehaviour     //被弾判定　HP０以下で貨物船破壊
{
    public GameObject effectPrefab2;
    public AudioSource Source2;     //他AudioSource
    public AudioClip bomb2;
    public GameObject Groud;
    public GameObject Floor1;         //階層
    public GameObject Floor2;         //階層
    public GameObject Floor3;         //階層
    public GameObject Floor1_c1;         //壁
    public GameObject Floor1_c2;         //壁
    public GameObject Floor1_c3;         //壁
    public GameObject Floor1_c4;         //壁
    public GameObject Floor2_c1;         //壁
    public GameObject Floor2_c2;         //壁
    public GameObject Floor2_c3;         //壁
    public GameObject Floor2_c4;         //壁
    public GameObject Floor3_c1;         //壁
    public GameObject Floor3_c2;         //壁
    public GameObject Floor3_c3;         //壁
    public GameObject Floor3_c4;         //壁

    private Rigidbody rb_Ta;          //各オブジェクトの重力ON
    private Rigidbody rb_Tu;
    private Rigidbody rb_Gu;
    private Rigidbody rb_Ta1;          //各オブジェクトの重力ON
    private Rigidbody rb_Ta2;
    private Rigidbody rb_Ta3;
    private Rigidbody rb_Ta4;
    private Rigidbody rb_Tu1;          //各オブジェクトの重力ON
    private Rigidbody rb_Tu2;
    private Rigidbody rb_Tu3;
    private Rigidbody rb_Tu4;
    private Rigidbody rb_Gu1;          //各オブジェクトの重力ON
    private Rigidbody rb_Gu2;
    private Rigidbody rb_Gu3;
    private Rigidbody rb_Gu4;

    // Use this for initialization
    void Start()
    {
        // Source2 is replaced with this object's own AudioSource, so any value set in the
        // inspector is overwritten.
        Source2 = GetComponent<AudioSource>();          //起動時のみ　AudioSourceコンポーネント取得

        //各部位Collider
        Floor1.GetComponent<BoxCollider>().enabled = false;
        // The floor and wall colliders stay off while the tower stands; DeadCoroutine turns them
        // on together with the rigidbodies.
        Floor2.GetComponent<BoxCollider>().enabled = false;
        Floor3.GetComponent<BoxCollider>().enabled = false;
        Floor1_c1.GetComponent<BoxCollider>().enabled = false;
        Floor1_c2.GetComponent<BoxCollider>().enabled = false;
        Floor1_c3.GetComponent<BoxCollider>().enabled = false;
        Floor1_c4.GetComponent<BoxCollider>().enabled = false;
        Floor2_c1.GetComponent<BoxCollider>().enabled = false;
        Floor2_c2.GetComponent<BoxCollider>().enabled = false;
        Floor2_c3.GetComponent<BoxCollider>().enabled = false;
        Floor2_c4.GetComponent<BoxCollider>().enabled = false;
        Floor3_c1.GetComponent<BoxCollider>().enabled = false;
        Floor3_c2.GetComponent<BoxCollider>().enabled = false;
        Floor3_c3.GetComponent<BoxCollider>().enabled = false;
        Floor3_c4.GetComponent<BoxCollider>().enabled = false;

        //各部位Rigidbody
        rb_Ta = Floor1.GetComponent<Rigidbody>();
        // rb_Ta, rb_Tu and rb_Gu belong to Floor1, Floor2 and Floor3, and their 1 to 4 variants
        // belong to that floor's walls c1 to c4.
        rb_Tu = Floor2.GetComponent<Rigidbody>();
        rb_Gu = Floor3.GetComponent<Rigidbody>();
        rb_Ta1 = Floor1_c1.GetComponent<Rigidbody>();
        rb_Ta2 = Floor1_c2.GetComponent<Rigidbody>();
        rb_Ta3 = Floor1_c3.GetComponent<Rigidbody>();
        rb_Ta4 = Floor1_c4.GetComponent<Rigidbody>();
        rb_Tu1 = Floor2_c1.GetComponent<Rigidbody>();
        rb_Tu2 = Floor2_c2.GetComponent<Rigidbody>();
        rb_Tu3 = Floor2_c3.GetComponent<Rigidbody>();
        rb_Tu4 = Floor2_c4.GetComponent<Rigidbody>();
        rb_Gu1 = Floor3_c1.GetComponent<Rigidbody>();
        rb_Gu2 = Floor3_c2.GetComponent<Rigidbody>();
        rb_Gu3 = Floor3_c3.GetComponent<Rigidbody>();
        rb_Gu4 = Floor3_c4.GetComponent<Rigidbody>();

        // Groud is shown at start and hidden again one second into the collapse.
        Groud.SetActive(true);         //タワー地盤表示

        // The collapse is triggered from Start alone, so every spawned tower falls right away.
        IEnumerator coroutine = DeadCoroutine();                //ミサイルシャワー破壊
        StartCoroutine(coroutine);
    }

    IEnumerator DeadCoroutine()             //破棄コルーチン
    {
        // The short 0.1 s delay comes before any effect or physics change.
        yield return new WaitForSeconds(0.1f);

        GameObject effect2 = Instantiate(effectPrefab2, transform.position, Quaternion.identity); //エフェクト再生
        Destroy(effect2, 2.0f);
        Source2.PlayOneShot(bomb2); //破棄時SE音再生

        // All fifteen pieces change state in the same frame: kinematic off, colliders on,
        // constraints cleared, so the tower comes apart at once.
        rb_Ta.isKinematic = false;               //kinematic解除
        rb_Ta1.isKinematic = false;               //kinematic解除
        rb_Ta2.isKinematic = false;               //kinematic解除
        rb_Ta3.isKinematic = false;               //kinematic解除
        rb_Ta4.isKinematic = false;               //kinematic解除
        rb_Tu.isKinematic = false;               //kinematic解除
        rb_Tu1.isKinematic = false;               //kinematic解除
        rb_Tu2.isKinematic = false;               //kinematic解除
        rb_Tu3.isKinematic = false;               //kinematic解除
        rb_Tu4.isKinematic = false;               //kinematic解除
        rb_Gu.isKinematic = false;               //kinematic解除
        rb_Gu1.isKinematic = false;               //kinematic解除
        rb_Gu2.isKinematic = false;               //kinematic解除
        rb_Gu3.isKinematic = false;               //kinematic解除
        rb_Gu4.isKinematic = false;               //kinematic解除

        // The colliders are turned on in this frame so the falling pieces strike each other and
        // the ground.
        Floor1.GetComponent<BoxCollider>().enabled = true;
        Floor1_c1.GetComponent<BoxCollider>().enabled = true;
        Floor1_c2.GetComponent<BoxCollider>().enabled = true;
        Floor1_c3.GetComponent<BoxCollider>().enabled = true;
        Floor1_c4.GetComponent<BoxCollider>().enabled = true;
        Floor2.GetComponent<BoxCollider>().enabled = true;
        Floor2_c1.GetComponent<BoxCollider>().enabled = true;
        Floor2_c2.GetComponent<BoxCollider>().enabled = true;
        Floor2_c3.GetComponent<BoxCollider>().enabled = true;
        Floor2_c4.GetComponent<BoxCollider>().enabled = true;
        Floor3.GetComponent<BoxCollider>().enabled = true;
        Floor3_c1.GetComponent<BoxCollider>().enabled = true;
        Floor3_c2.GetComponent<BoxCollider>().enabled = true;
        Floor3_c3.GetComponent<BoxCollider>().enabled = true;
        Floor3_c4.GetComponent<BoxCollider>().enabled = true;

        // Clearing every constraint frees each piece to move and rotate on all axes.
        rb_Ta.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Ta1.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Ta2.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Ta3.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Ta4.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Tu.constraints = RigidbodyConstraints.None;    //重力ON
        rb_Tu1.constraints = RigidbodyConstraints.None;    //重力ON
        rb_Tu2.constraints = RigidbodyConstraints.None;    //重力ON
        rb_Tu3.constraints = RigidbodyConstraints.None;    //重力ON
        rb_Tu4.constraints = RigidbodyConstraints.None;    //重力ON
        rb_Gu.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Gu1.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Gu2.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Gu3.constraints = RigidbodyConstraints.None;   //重力ON
        rb_Gu4.constraints = RigidbodyConstraints.None;   //重力ON

        // Groud stays visible for one second while the pieces begin to fall.
        yield return new WaitForSeconds(1f);

        Groud.SetActive(false);

        // The tower is destroyed about 2.1 s after Start: 0.1 s, plus 1 s, plus this 1 s delay.
        Destroy(gameObject, 1f);   //1秒後にオブジェクト破棄
    }
}
