/*
 * Spawns cloud prefabs at this object's starting Y and Z, choosing world X at random between
 * Shott_X and Shott_X + 80 with equal odds.
 */
using UnityEngine;

public class CloudShot : MonoBehaviour
{
    //雲の発射
    public GameObject CloudPrefab; //雲のプレハブ
    public float timeOut; //弾を打つ間隔
    private float timeElapsed; //弾を撃つ時間
    private Vector3 Shott_Position;　//場所を変えるためのベクトル
    private Transform Shott_Pos;　//場所を変えるためのベクトル
    public int Shott_X; //初期位置を雲オブジェクトより後ろに設定
    private int POS_X;

    void Start()
    {
        Shott_Position = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;
        if (timeElapsed >= timeOut)
        {
            //雲を左右ランダムに発射
            int randum = Random.Range(0, 2);

            //片側の座標
            if (randum == 0)
            {
                POS_X = Shott_X;

            }

            //反対側の座標
            else
            {
                POS_X = Shott_X + 80; //Shott初期位置からX軸に+80
            }

            // Each spawn lengthens the next wait by 5 seconds. With timeOut 10, clouds appear 10,
            // then 15, then 20 seconds after the previous one.
            timeOut += 5f;
            Shott_Position.x = POS_X;

            GameObject Cloud1 = Instantiate(CloudPrefab, Shott_Position, transform.rotation); //prehabを通常どうりに

            timeElapsed = 0f;
        }
    }
}
