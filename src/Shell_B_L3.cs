using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shell_B_L3 : MonoBehaviour
{
    public GameObject effectPrefab;
    public AudioClip kaze;
    public AudioClip cannon1;
    public AudioSource Source;
    public float speed;
    public float Bomber_size;
    public int objectHP;
    bool Bom_On;
    void Start()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
        Source = GetComponent<AudioSource>();
        Source.PlayOneShot(cannon1);
        IEnumerator coroutine = Pwait();
        StartCoroutine(coroutine);
    }
    /// <summary>
    /// Hits from "Shell" or "EnemyShell" objects each cost one HP; at 0 or less, a collision with
    /// any tag starts Bom, unless the shell has already blasted.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Shell")
        {
            objectHP--;
        }
        if(collision.gameObject.tag == "EnemyShell")
        {
            objectHP--;
        }
        // Example: objectHP 2 detonates on the second shell hit, before the fuse runs out.
        if(objectHP <= 0 && !Bom_On)
        {
            Bom_On = true;
            IEnumerator coroutine = Bom();
            StartCoroutine(coroutine);
        }

    }
    /// <summary>
    /// The same blast as the timed fuse, but started at once, with a 1.5 s effect instead of 3 s.
    /// </summary>
    IEnumerator Bom()
    {
        gameObject.tag = "Shell";
        Source.PlayOneShot(kaze);
        BoxCollider Bomber = GetComponent<BoxCollider>();
        Bomber.size = new Vector3(Bomber_size, Bomber_size, Bomber_size);
        //エフェクト生成
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 1.5f);
        yield return new WaitForSeconds(0.5f);
        //見た目非表示
        gameObject.tag = "Untagged";
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
        //オブジェクト削除（1.0f）
        Destroy(this.gameObject, 1.0f);
    }
    /// <summary>
    /// The fuse blasts only if Bom has not already; either way the shell blasts once.
    /// </summary>
    IEnumerator Pwait()
    {
        yield return null;
        yield return new WaitForSeconds(2.0f);
        if (Bom_On) yield break;
        Bom_On = true;
        objectHP = 0;
        gameObject.tag = "Shell";
        Source.PlayOneShot(kaze);
        BoxCollider Bomber = GetComponent<BoxCollider>();
        Bomber.size = new Vector3(Bomber_size, Bomber_size, Bomber_size);
        //エフェクト生成
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 3.0f);
        // The "Shell" tag lasts exactly this 0.5 s; removing it before the wait would keep the
        // blast from registering.
        yield return new WaitForSeconds(0.5f);
        //見た目非表示
        gameObject.tag = "Untagged";
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
        //オブジェクト削除（1.0f）
        Destroy(this.gameObject, 1.0f);
    }
}
