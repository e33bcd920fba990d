/*
 * Enemy counterpart of the collision bomb: each collision lowers objectHP, and the first time it
 * reaches zero or below, the box collider grows to 3 units, a sound plays and Bomberwait tags the
 * object EnemyShell for 0.1 s before clearing the tag, spawning the effect, hiding and destroying
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//敵バージョン
public class BomberEffect_E : MonoBehaviour
{
    public GameObject effectPrefab;
    public AudioClip bomber;
    public AudioSource Source;
    public int objectHP;
    bool Bom_On;
    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision other)
    {
        // An objectHP of 0 or less set in the Inspector blasts on the first collision, since the
        // count drops to -1.
        objectHP--;
        if (objectHP <= 0 && !Bom_On)
        {
            Bom_On = true;
            BoxCollider Bomber = GetComponent<BoxCollider>();
            Bomber.size = new Vector3(3f, 3f, 3f);
            IEnumerator coroutine = Bomberwait();
            StartCoroutine(coroutine);
            Source.PlayOneShot(bomber);
        }
    }
    IEnumerator Bomberwait()
    {
        yield return new WaitForSeconds(0.02f);
        gameObject.tag = "EnemyShell";
        yield return new WaitForSeconds(0.1f);
        // After this the object is Untagged, so tag-checking objects no longer treat contact as a
        // hit.
        gameObject.tag = "Untagged";
        //エフェクト生成
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 0.5f);
        //見た目非表示
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
        //オブジェクト削除
        Destroy(this.gameObject, 0.5f);
    }
}
