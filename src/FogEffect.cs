/*
 * Breaks a fog object once colliders have entered its trigger objectHP times, spawning an effect
 * and removing both the effect and the fog after DestroyTime seconds.
 */
using UnityEngine;

public class FogEffect : MonoBehaviour
{
    public GameObject effectPrefab;//壊れた時のエフェクト
    public int objectHP;    //なんか消滅させる用
    public int DestroyTime = 5;


    // Start is called before the first frame update
    void Start()
    {

    }


    void OnTriggerEnter(Collider other)
    {
        //objectHPが0になったらフォグを壊す
        objectHP--;

        if (objectHP <= 0)
        {
            //エフェクトを生成(Quaternion.identity：エフェクトの回転)
            GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
            //エフェクトを、指定秒数後に削除
            Destroy(effect, DestroyTime);

            // Turning off the trigger stops further entries from spawning more effects while the
            // delayed destroy is pending.
            BoxCollider box = this.GetComponent<BoxCollider>();
            box.enabled = false;

            Destroy(gameObject, DestroyTime);   //Destoroyには遅延させ実行する機能がある
        }
    }
}
