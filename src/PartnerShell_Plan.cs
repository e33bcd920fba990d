using UnityEngine;

/// <summary>
/// Partner tank that fires backward every timeOut seconds.
/// </summary>
public class PartnerShell_Plan : MonoBehaviour
{
    public GameObject enemyShellPrefab; // PlayerShellプレハブ格納用のゲームオブジェクト
    public float shotSpeed;// 砲弾が飛ぶ速さ
    public Transform muzzle; // 砲弾を発射する位置

    public float timeOut;
    float timeElapsed;

    AudioSource Source; // 音を鳴らすgameObjectが持つAudioSourceコンポーネントを指定
    public AudioClip cannon2; // 再生するAudioClipを指定

    // Start is called before the first frame update
    void Start()
    {
        Source = GetComponent<AudioSource>(); // AudioSourceコンポーネントを取得し変数Sourceに格納
    }

    /// <summary>
    /// Receives the Player 2 shell prefab by SendMessage; until then the Inspector prefab is fired.
    /// </summary>
    private void PartnerShellMessage(GameObject Player2_Shell)
    {
        enemyShellPrefab = Player2_Shell;
    }

    // Update is called once per frame
    void Update()
    {

        // timeOutごとに砲弾を作成し、後方向に力を加える。

        timeElapsed += Time.deltaTime; //時間差制御用
        // Counts real frame time, so the fire rate does not depend on frame rate; a timeOut of
        // zero or less fires every frame.
        if (timeElapsed >= timeOut)
        {


            // Spawns at the tank's own position but with the muzzle's rotation.
            var shell2 = Instantiate(enemyShellPrefab, transform.position, muzzle.rotation);

            var rigid = shell2.GetComponent<Rigidbody>();

            // Force points backward along the tank, the opposite of the player's muzzle.forward
            // shots.
            rigid.AddForce(-transform.forward * shotSpeed);

            Source.PlayOneShot(cannon2);  // 指定されてるAudiClipを再生

            //経過時間をリセット
            timeElapsed = 0.0f;

            // Each shell is removed 1.5 seconds after firing whether or not it hits.
            Destroy(shell2, 1.5f);
        }
    }
}
