/*
 * A fired shell that flies along its forward axis and, after a fuse, opens a short blast window.
 * Pwait tags it "EnemyShell" and enlarges its BoxCollider for 0.5 s, then untags it. It spawns the
 * effect, hides ECylinder1 and ECylinder2, and destroys the shell 1 s later.
 */
using System.Collections;
using UnityEngine;

//敵弾　着弾時爆発エリアに当たれば被害　その瞬間Collider付与 0.5秒後に消去
public class EShip_Shell_B : MonoBehaviour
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

    /// <summary>
    /// With Bomber_time 1, the shell bursts one frame plus 1 s after Start, is untagged and shows
    /// the effect 0.5 s later, and is destroyed 1 s after that, about 2.5 s in all.
    /// </summary>
    IEnumerator Pwait()     //誤爆防止で着弾時OFF→着弾前ON着弾時OFF→0.5秒後破棄
    {
        yield return null;

        yield return new WaitForSeconds(Bomber_time);

        objectHP = 0;
        // Only during the next 0.5 s does the shell carry the "EnemyShell" tag together with the
        // enlarged collider.
        gameObject.tag = "EnemyShell";

        Source.PlayOneShot(kaze);

        BoxCollider Bomber = GetComponent<BoxCollider>();
        Bomber.size = new Vector3(Bomber_size, Bomber_size, Bomber_size);           //爆発範囲

        // This wait sets how long the blast area carries the "EnemyShell" tag.
        yield return new WaitForSeconds(0.5f);

        // After the window the enlarged box still exists but is untagged for its final second.
        gameObject.tag = "Untagged";

        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);  //エフェクト再生
        Destroy(effect, 2.0f);

        Renderer rend1 = ECylinder1.GetComponent<Renderer>();
        Renderer rend2 = ECylinder2.GetComponent<Renderer>();
        rend1.enabled = false;
        rend2.enabled = false;

        Destroy(gameObject, 1f);   //1秒後にオブジェクト破棄
    }
}
