/*
 * Fires a player shell forward at speed and detonates it on a timer: one frame plus two seconds
 * after Start it sets objectHP to 0, tags itself Shell, plays the blast sound, grows its box
 * collider to Bomber_size and spawns an effect. Half a second later it clears the tag and hides,
 * and is destroyed one second after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shell_B : MonoBehaviour
{
    public GameObject effectPrefab;
    public AudioClip kaze;
    public AudioClip cannon1;
    public AudioSource Source;
    public float speed;
    public float Bomber_size;
    public int objectHP;
    // Start is called before the first frame update
    void Start()
    {
        // Velocity is set once; after that the Rigidbody's physics moves the shell.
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
        gameObject.tag = "Shell";
        Source.PlayOneShot(kaze);
        BoxCollider Bomber = GetComponent<BoxCollider>();
        Bomber.size = new Vector3(Bomber_size, Bomber_size, Bomber_size);
        //エフェクト生成
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        //エフェクト削除
        Destroy(effect, 1.5f);
        // Example from Start: blast at about 2.0 s, hidden and untagged at 2.5 s, destroyed at 3.5
        // s, when the effect also ends.
        yield return new WaitForSeconds(0.5f);
        //見た目非表示
        gameObject.tag = "Untagged";
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
        //オブジェクト削除（1.0f）
        Destroy(this.gameObject, 1.0f);
    }
}
