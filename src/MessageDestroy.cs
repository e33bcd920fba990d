/*
 * On receiving HorseDeadMessage, schedules its own removal one second later, spawns a two-second
 * blast and plays bomb2 through Source2.
 */
using UnityEngine;

public class MessageDestroy : MonoBehaviour
{
    public GameObject effectPrefab2;
    public AudioClip bomb2;
    public AudioSource Source2;

    // Use this for initialization
    void Start()
    {

    }

    //func HorseDeadMessage() を実装する
    void HorseDeadMessage()
    {
        //オブジェクトを破壊
        Destroy(gameObject,1f);

        //爆発エフェクトを付与して2秒で消滅
        GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
        Destroy(effect, 2f);

        //効果音を鳴らす
        Source2.PlayOneShot(bomb2);
    }
}
