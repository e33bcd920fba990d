/*
 * Fires pairs of boss shells: once Shotttime seconds have passed, every timeOut seconds it spawns
 * two shells 10 units either side of the boss on world X and pushes both backward along the boss's
 * facing. Start multiplies timeOut by 10 and Update divides it by 10 again each frame, so the
 * interval in use is the inspector value; for example, 2 becomes 20 and then 2 again in timeOut_O.
 */
using UnityEngine;

public class BOSSShell_M : MonoBehaviour
{
    public GameObject enemyShellPrefab;//タマプレハブ
    public float shotSpeed;//タマのスピード
    private Vector3 Shott_Position1;//タマの位置をいじるのに必要
    private Vector3 Shott_Position2;//タマの位置をいじるのに必要
    public float timeOut;//敵がタマを撃つ間隔
    private float timeOut_O;
    private float timeElapsed;//間隔を計測

    public float Shotttime;
    private float timeElapsed2;



    void Start()
    {
        timeOut = timeOut * 10;//デフォの間隔が短くしたら見にくいから
    }

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;//タマを撃つ間隔
        // timeElapsed2 is never reset, so once the delay has passed the boss keeps firing for the
        // rest of its life.
        timeElapsed2 += Time.deltaTime;

        if (timeElapsed2 >= Shotttime)
        {        
            timeOut_O = timeOut / 10;
            if (timeElapsed >= timeOut_O)
            {
                Shott_Position1.x = this.transform.position.x + 10;//プレハブを少し離す
                Shott_Position1.y = this.transform.position.y;//上下の位置
                Shott_Position1.z = this.transform.position.z;
                Shott_Position2.x = this.transform.position.x - 10;//プレハブを少し離す
                Shott_Position2.y = this.transform.position.y;//上下の位置
                Shott_Position2.z = this.transform.position.z;

                //プレハブを複製
                GameObject enemyShell1 = Instantiate(enemyShellPrefab, Shott_Position1, Quaternion.identity);//prehabを通常どうりに
                GameObject enemyShell2 = Instantiate(enemyShellPrefab, Shott_Position2, Quaternion.identity);//prehabを通常どうりに
                Rigidbody rb1 = enemyShell1.GetComponent<Rigidbody>();
                Rigidbody rb2 = enemyShell2.GetComponent<Rigidbody>();
                rb1.AddForce(-transform.forward * shotSpeed);
                rb2.AddForce(-transform.forward * shotSpeed);

                // Only the interval timer restarts. It also ran during the delay, so the first
                // pair fires on the frame the delay ends if timeOut has already elapsed.
                timeElapsed = 0f;
            }
        }
    }

}
