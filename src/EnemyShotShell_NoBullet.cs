using UnityEngine;

/// <summary>
/// Spawns only; no force is applied here, so any motion must come from the spawned prefab.
/// </summary>
public class EnemyShotShell_NoBullet : MonoBehaviour
{

    /// <summary>
    /// 一定時間ごとに砲弾を打ち出す。
    /// </summary>
    //弾
    public GameObject enemyShellPrefab;

    //打ち出すスピード
    public float shotSpeed;

    //打つまでの時間
    public float timeOut;
    private float timeElapsed;
    public float DestroyTime;

    //打つタイミング
    public Transform muzzle;

    //サウンド
    private AudioSource Source; // AudioSource
    public AudioClip cannon2; // AudioClip（インスペクタから登録）

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;
        if (timeElapsed >= timeOut)
        {
            // 弾丸を生成
            GameObject enemyshell = Instantiate(enemyShellPrefab, transform.position, muzzle.rotation) as GameObject;

            timeElapsed = 0f;

            // With DestroyTime at zero the shell is queued for removal at the end of the frame.
            Destroy(enemyshell, DestroyTime);
        }

    }
}
