/*
 * Turns a boss projectile into a timed blast: one frame plus three seconds after spawning, it
 * retags itself EnemyShell, plays the blast sound, grows its box collider to 5 units, spawns an
 * effect, hides itself and is destroyed two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BOSS_Bullet_B : MonoBehaviour
{
    public GameObject effectPrefab;
    public AudioClip kaze;
    public AudioSource Source;
    public int objectHP;
    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
        IEnumerator coroutine = Pwait();
        StartCoroutine(coroutine);

    }

    IEnumerator Pwait()
    {
        yield return null;
        yield return new WaitForSeconds(3.0f);
        objectHP = 0;
        gameObject.tag = "EnemyShell";
        Source.PlayOneShot(kaze);
        BoxCollider Bomber = GetComponent<BoxCollider>();
        // The larger collider, tagged EnemyShell, means objects that check tags on contact, such
        // as FireBox, count a touch as an enemy shell hit.
        Bomber.size = new Vector3(5f, 5f, 5f);
        //エフェクト生成
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 3.0f);
        //見た目非表示
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
        //オブジェクト削除
        Destroy(this.gameObject, 2.0f);
    }
}
