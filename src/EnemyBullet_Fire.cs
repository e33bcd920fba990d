/*
 * An enemy projectile that launches itself forward at speed and plays its firing sound on Start.
 * When it hits anything not named Fire_Arrow(E), it pushes the struck rigidbody along its own
 * forward direction, stops, spawns a two-second effect and removes itself after one second.
 */
using UnityEngine;

public class EnemyBullet_Fire : MonoBehaviour
{
    public GameObject effectPrefab;
    private GameObject effect;

    //砲弾の速度
    public float speed = 200f;
    //AddForceで与える力
    public float force = 50f;

    private AudioSource cannon1Audio;
    public AudioClip cannon1;

    void Start()
    {
        //物体を前に飛ばす
        GetComponent<Rigidbody>().velocity = transform.forward * speed;

        //オーディオを再生する
        cannon1Audio = GetComponent<AudioSource>();
        cannon1Audio.PlayOneShot(cannon1);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Collisions with an object of exactly this name are ignored by this handler.
        if(collision.gameObject.name != "Fire_Arrow(E)")
        {
            //弾以外とぶつかった時

            //当たってるか判定
            if (collision.rigidbody != null)
            {
                collision.rigidbody.AddForce(transform.forward * force);
            }

            //物体を止める
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

            //爆発エフェクトを付与して2秒で消滅
            effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
            Destroy(effect, 2f);

            //弾自体を1秒で消滅
            Destroy(gameObject, 1f);
        }
    }
}
