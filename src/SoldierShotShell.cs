/*
 * Fires a shell every timeOut seconds. It spawns SoldierPrefab at this object's position with the
 * muzzle's rotation and pushes it along this object's backward axis. It then plays the cannon
 * clip, restarts the timer and removes the shell after 1.5 seconds.
 */
using UnityEngine;

public class SoldierShotShell : MonoBehaviour
{
    //敵の砲弾オブジェクトをインスペクタで指定する
    public GameObject SoldierPrefab;
    public float shotSpeed;
    //砲弾を発射する場所の情報をインスペクタで指定する
    public Transform muzzle;
    public float timeOut;
    private float timeElapsed = 0.0f;
    AudioSource Source;
    public AudioClip cannon;

    void Start()
    {
        Source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;
        //経過時間（Time.deltaTime）がtimeOut秒を経過した時に処理する
        if (timeElapsed >= timeOut)
        {
            //敵の砲弾オブジェクトを指定した発射場所に生成する
            GameObject Bullet = Instantiate(SoldierPrefab, transform.position, muzzle.rotation);

            //砲弾のRigidbodyコンポーネントを取得し、前進方向の力を加える
            Rigidbody shellRb = Bullet.GetComponent<Rigidbody>();
            // The direction comes from the shooter's transform, not the muzzle, so the muzzle only
            // sets the shell's rotation.
            shellRb.AddForce(-transform.forward * shotSpeed);

            Source.PlayOneShot(cannon);

            //再び経過時間を0とし、0秒経過しているとした状態から測定し始める
            timeElapsed = 0.0f;
            //1.5秒後に砲弾を消す
            Destroy(Bullet, 1.5f);
        }
    }
}
