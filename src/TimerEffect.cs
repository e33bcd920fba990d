/*
 * Waits StartTime seconds, then spawns effectPrefab at this object's position and plays E_Sound.
 * The effect and this object are both removed EffectTime seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimerEffect : MonoBehaviour
{
    public AudioSource Source;
    public AudioClip E_Sound;
    public int StartTime;//エフェクトが点火するまでの時間
    public GameObject effectPrefab;
    public float EffectTime = 1.0f; //エフェクトが発生している時間
    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>();
        StartCoroutine(SoundCoroutine());
    }

    private IEnumerator SoundCoroutine()
    {
        yield return new WaitForSeconds(StartTime);

        //再生したいエフェクトを生成
        var effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
        Destroy(effect, EffectTime); //EffectTime秒後にエフェクトを削除

        Source.PlayOneShot(E_Sound);
        // Removing this object only after EffectTime lets the PlayOneShot on its own AudioSource
        // play, since destroying the source stops its sound.
        Destroy(this.gameObject, EffectTime);
    }
}
