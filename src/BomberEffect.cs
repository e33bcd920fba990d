/*
 * Makes an object explode after enough collisions. Each OnCollisionEnter costs one objectHP; the
 * first time it reaches zero or below, the box collider grows to 4 units, a sound plays and
 * Bomberwait runs. Bomberwait tags the object Shell for 0.1 s, then clears the tag, spawns the
 * effect, hides the renderer and destroys the object half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BomberEffect : MonoBehaviour
{
    public GameObject effectPrefab;
    public AudioClip bomber;
    public AudioSource Source;
    public int objectHP;
    /// <summary>
    /// Guards against restarting the blast, since hits keep lowering objectHP below zero.
    /// </summary>
    bool Bom_On;
    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision other)
    {
        objectHP--;
        // Example: objectHP 2 gives 1 after the first hit and 0 after the second, which blasts.
        if (objectHP <= 0 && !Bom_On)
        {
            Bom_On = true;
            BoxCollider Bomber = GetComponent<BoxCollider>();
            Bomber.size = new Vector3(4f, 4f, 4f);
            IEnumerator coroutine = Bomberwait();
            StartCoroutine(coroutine);
            Source.PlayOneShot(bomber);
        }
    }
    IEnumerator Bomberwait()
    {
        yield return new WaitForSeconds(0.02f);
        gameObject.tag = "Shell";
        yield return new WaitForSeconds(0.1f);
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
