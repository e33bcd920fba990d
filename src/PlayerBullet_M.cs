/*
 * Launches a player bullet along its forward axis at speed with a cannon sound, pushes any
 * Rigidbody it hits forward by force, and retags itself Shell when that target is tagged Enemy.
 */
using UnityEngine;

public class PlayerBullet_M : MonoBehaviour
{
    //プレイヤーが発射する時の速度
    public float speed;
    public float force;
    //弾が消えるまで
    public float BulletDestroy;



    //弾速ゼロ化
    public float timeSet;
    private float timeElapsed;

    public AudioSource Source;
    public AudioClip cannon1;

    public GameObject effectPrefab;//壊れた時のエフェクト
    private GameObject effect;


    void Start()
    {
        //速度を設定する
        GetComponent<Rigidbody>().velocity = transform.forward * speed;

        //音
        this.Source = GetComponent<AudioSource>();
        Source.PlayOneShot(cannon1);

    }

    void Update()
    {

        //弾のエフェクト消滅
        this.timeElapsed += Time.deltaTime;

        // Every timeSet seconds the bullet is stopped and, if a prefab is set, an effect spawns.
        // The timer then restarts, so this can repeat while the bullet lives.
        if (this.timeElapsed >= this.timeSet)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;


            //弾消滅演出
            if(effectPrefab != null)
            {
                //エフェクトを生成(Quaternion.identity：エフェクトの回転)
                effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                //エフェクトを、指定秒数後に削除
                Destroy(effect, BulletDestroy);
            }




            this.timeElapsed = 0f;

        }
        //弾の消去
        Destroy(gameObject, BulletDestroy);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody != null)
        {
            //敵に当たったらタグを変更
            if (collision.gameObject.tag == "Enemy")
            {
                // With the new tag, Destroy_DAM, TreeFall and the other Shell checks count this
                // bullet's later hits.
                gameObject.tag = "Shell";
            }

            // 力を与える
            collision.rigidbody.AddForce(transform.forward * force); //弾の中心から前方向に対して力を与える


        }

    }
}
