/*
 * A fired shell that flies along its forward axis at speed and bursts after a timed fuse. Start
 * sets the velocity and plays the firing sound. Pwait waits one frame plus Bomber_time, tags the
 * shell "EnemyShell", and enlarges its BoxCollider to a Bomber_size cube. It then spawns the
 * effect, hides ECylinder1 and ECylinder2, and destroys the shell 1 s later, so the enlarged box
 * lasts about that second.
 */
using System.Collections;
using UnityEngine;

public class EHeri_Shell_B : MonoBehaviour
{
    public GameObject effectPrefab;

    public AudioClip kaze;
    public AudioClip cannon1;     //爆発音
    public AudioSource Source;     // AudioSourceコンポーネント格納用

    public float speed;     //弾道スピード
    public float Bomber_size;      //爆発範囲
    public int objectHP;             //ドローン耐久力

    public GameObject ECylinder1;       //効果エリア
    public GameObject ECylinder2;       //効果エリア
    public float Bomber_time = 1f;       //爆発時間

    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;          //射撃初速

        Source = GetComponent<AudioSource>();          //起動時のみ　AudioSourceコンポーネント取得
        Source.PlayOneShot(cannon1);

        IEnumerator coroutine = Pwait();
        StartCoroutine(coroutine);
    }

    IEnumerator Pwait()
    {
        // Waits one frame before the fuse timer starts.
        yield return null;

        yield return new WaitForSeconds(Bomber_time);

        objectHP = 0;
        // The tag changes only at the burst, so collisions in flight carry the shell's earlier
        // tag.
        gameObject.tag = "EnemyShell";

        Source.PlayOneShot(kaze);

        BoxCollider Bomber = GetComponent<BoxCollider>();
        // Size is in the collider's local units: a Bomber_size of 5 gives a 5×5×5 box before the
        // object's scale is applied.
        Bomber.size = new Vector3(Bomber_size, Bomber_size, Bomber_size);           //爆発範囲

        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
        Destroy(effect, 2.0f);

        Renderer rend1 = ECylinder1.GetComponent<Renderer>();
        Renderer rend2 = ECylinder2.GetComponent<Renderer>();
        rend1.enabled = false;
        rend2.enabled = false;

        Destroy(gameObject, 1f);   //1秒後にオブジェクト破棄
    }
}
