/*
 * Plays the Bird clip once, StartTime whole seconds after the object starts, by waiting in a
 * coroutine launched from Start. The AudioSource is taken from the same object and replaces any
 * value set in the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdSound : MonoBehaviour
{

    public AudioSource Source;

    public AudioClip Bird;
    //鳴るまでの時間
    public int StartTime;

    void Start()
    {
        //AudioSourceコンポーネントを取得
        this.Source = GetComponent<AudioSource>();
        StartCoroutine(SoundCoroutine());
    }
    private IEnumerator SoundCoroutine()
    {
        //効果音の開始を遅らせる
        yield return new WaitForSeconds(StartTime);

        this.Source.PlayOneShot(this.Bird);
    }
}
