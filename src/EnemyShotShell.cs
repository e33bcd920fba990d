/*
 * Fires a shell on a fixed timer. Update adds up frame time, and once the total reaches timeOut it
 * spawns a shell at this object's position with the muzzle's rotation. It then pushes the shell
 * opposite this object's forward axis, plays a clip and restarts the count.
 */
using UnityEngine;

public class EnemyShotShell : MonoBehaviour {

 /// <summary>
 /// 一定時間ごとに砲弾を打ち出す。
 /// </summary>
    //弾
    public GameObject enemyShellPrefab;

    //打ち出すスピード
    public float shotSpeed;

    //打つタイミング
    public Transform muzzle;

    //打つまでの時間
    public float timeOut;
    private float timeElapsed;

    //サウンド
    private AudioSource Source; // AudioSource
    public AudioClip cannon2; // AudioClip（インスペクタから登録）

    void Start()
    {
        Source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        timeElapsed += Time.deltaTime;
        if(timeElapsed >= timeOut)
        {
            // 弾丸を生成
            GameObject enemyShell = Instantiate(enemyShellPrefab, transform.position, muzzle.rotation) as GameObject;

            //Rigidbody取得
            Rigidbody enemyRb = enemyShell.GetComponent<Rigidbody>();

            //Rigidbodyに力を加えて射出する
            enemyRb.AddForce(-transform.forward * shotSpeed);

            Source.PlayOneShot(cannon2);

            timeElapsed = 0f;

            // Each shell is removed 1.5 seconds after spawning, whether or not it hit anything.
            Destroy(enemyShell, 1.5f);

        }
        
    }
}
