/*
 * Enemy-side timed shell: it flies forward at speed, and one frame plus two seconds after Start it
 * tags itself EnemyShell, grows its collider to Bomber_size, plays the blast sound and spawns an
 * effect lasting three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shell_B_E : MonoBehaviour
{
    public GameObject effectPrefab;
    public AudioClip kaze;
    public AudioClip cannon1;
    public AudioSource Source;
    public float speed;
    public float Bomber_size;
    public int objectHP;

    void Start()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
        Source = GetComponent<AudioSource>();
        Source.PlayOneShot(cannon1);
        IEnumerator coroutine = Pwait();
        StartCoroutine(coroutine);

    }

    IEnumerator Pwait()
    {
        yield return null;
        yield return new WaitForSeconds(2.0f);
        objectHP = 0;
        // For 0.5 s, objects checking tags, such as FireBox, count contact as an enemy shell hit,
        // and the enlarged collider widens that reach.
        gameObject.tag = "EnemyShell";
        Source.PlayOneShot(kaze);
        BoxCollider Bomber = GetComponent<BoxCollider>();
        Bomber.size = new Vector3(Bomber_size, Bomber_size, Bomber_size);
        //エフェクト生成
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 3.0f);
        // Example from Start: blast at 2.0 s, hidden and untagged at 2.5 s, destroyed at 3.5 s,
        // while the effect lasts until 5.0 s.
        yield return new WaitForSeconds(0.5f);
        //見た目非表示
        gameObject.tag = "Untagged";
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
        //オブジェクト削除（1.0f）
        Destroy(this.gameObject, 1.0f);
    }
}
