using UnityEngine;

public class BulletScript : MonoBehaviour
{

    public Transform Bullet;

    // Bulletのロケーター
    private Transform transf_Bullet;

    // Bulletの初期寿命
    public float BULLET_LIFE_TIME = 2.0f;

    // Bulletに残っている寿命
    private float bulletLifeTimer;

    //爆発エフェクト
    public GameObject effectPrefab1;
    public float speed;
    public float force;

    AudioSource cannon1Audio;

    public AudioClip cannon1;



    /// <summary>
    /// Start runs once per object, so a pooled shell that is reactivated does not replay the cannon
    /// sound; OnEnable restarts its lifetime.
    /// </summary>
    void Start()
    {
        // 自機ロケーター取得
        transf_Bullet = GetComponent<Transform>();
        // Bullet寿命初期化
        bulletLifeTimer = BULLET_LIFE_TIME;

        cannon1Audio = GetComponent<AudioSource>();
        cannon1Audio.PlayOneShot(cannon1);
    }

    /// <summary>
    /// Runs each time BulletGenerator reactivates the pooled shell, so it lives its full lifetime.
    /// </summary>
    void OnEnable()
    {
        bulletLifeTimer = BULLET_LIFE_TIME;
    }

    void Update()
    {
        // 時間経過でBulletの寿命を減らす
        bulletLifeTimer -= Time.deltaTime;
        // Bulletの寿命が0秒以下になったら
        if (bulletLifeTimer < 0.0f)
        {
            // Bullet消す
            this.gameObject.SetActive(false);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only the first contact point places the explosion effect.
        Vector3 pos = collision.contacts[0].point;
        Instantiate(effectPrefab1, pos, Quaternion.identity);
        if (collision.rigidbody != null)
        {
            // The push uses the shell's own facing, not the contact normal.
            collision.rigidbody.AddForce(transform.forward * force);
        }
        this.gameObject.SetActive(false);
    }

}
