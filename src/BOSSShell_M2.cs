/*
 * Single-shell variant of the boss gun: after Shotttime seconds, every timeOut seconds it spawns
 * one shell and one smoke effect at the boss's own position and pushes the shell backward along
 * the boss's facing. The ×10 in Start and the ÷10 in Update cancel out, so the interval is the
 * inspector value.
 */
using UnityEngine;

public class BOSSShell_M2 : MonoBehaviour
{
    public GameObject enemyShellPrefab;//タマプレハブ
    public float shotSpeed;//タマのスピード
    public GameObject SmokePrefab;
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
        timeElapsed2 += Time.deltaTime;

        if (timeElapsed2 >= Shotttime)
        {
            timeOut_O = timeOut / 10;
            if (timeElapsed >= timeOut_O)
            {

                //プレハブを複製

                GameObject enemyShell1 = Instantiate(enemyShellPrefab, this.transform.position, Quaternion.identity);//prehabを通常どうりに

                GameObject Smoke1 = Instantiate(SmokePrefab, this.transform.position, Quaternion.identity);//prehabを通常どうりに

                Rigidbody rb1 = enemyShell1.GetComponent<Rigidbody>();



                rb1.AddForce(-transform.forward * shotSpeed);

                timeElapsed = 0f;
            }
        }
    }

}
