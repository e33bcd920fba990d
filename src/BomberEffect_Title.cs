/*
 * Plays a delayed explosion: when EF_BomberMessage is received, Bomberwait waits bombertime
 * seconds, spawns effectPrefab at this object's position, plays the bomber clip through the
 * AudioSource fetched in Start, and then removes this object three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BomberEffect_Title : MonoBehaviour
{
    //エフェクトのプレハブをアタッチ
    public GameObject effectPrefab;
    public AudioClip bomber; // 再生するAudioClipを指定
    public AudioSource Source; // 音を鳴らすgameObjectが持つAudioSourceコンポーネントを指定
    public float bombertime;

    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>(); // AudioSourceコンポーネントを取得し変数Sourceに格納
    }

    private void EF_BomberMessage()
    {
        StartCoroutine(Bomberwait());
    }

    private IEnumerator Bomberwait()
    {

        yield return new WaitForSeconds(bombertime);

        //エフェクトの生成 
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);

        //爆発音を鳴らす         
        Source.PlayOneShot(bomber);

        Destroy(gameObject, 3f);

    }
}
