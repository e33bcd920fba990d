/*
 * Makes a breakable parent for three log children. Fast collisions over 60 units per second from
 * Enemy, Shell or EnemyShell lower objectHP by one. A fast hit once HP is zero spawns the effect
 * for 2 seconds, detaches all children, sends hogehogeMessage to the three logs so they become
 * free projectiles, and destroys the parent at once.
 */
using UnityEngine;

public class Parent_LogObject : MonoBehaviour
{

    public GameObject effectPrefab2;//壊れた時のエフェクト
    public AudioClip kan; //効果音（消滅時）
    public AudioSource Source; //音を鳴らす

    public int objectHP;    //なんか消滅させる用

    public GameObject LogObject1;
    public GameObject LogObject2;
    public GameObject LogObject3;
    // Start is called before the first frame update
    void Start()
    {
        //エフェクトと連動して取得　
        this.Source = GetComponent<AudioSource>();
    }


    void OnCollisionEnter(Collision other)
    {

        //Stayで適用するとその度に音が出るので一定の速度でOnでやる

        //当たった時に速度判定
        Source.PlayOneShot(kan);



        if (other.relativeVelocity.magnitude > 60)//速さが60より大きい時に判定

        {

            // HP is tested before it drops. objectHP 2 needs two fast tagged hits, then one more
            // fast hit of any tag to break.
            if (objectHP > 0)
            {


                //敵の時
                if (other.gameObject.tag == "Enemy")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);
                    objectHP--;
                }
                //Objectに当たった時
                if (other.gameObject.tag == "Object")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);

                }
                if (other.gameObject.tag == "Shell")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);
                    objectHP--;
                }
                if (other.gameObject.tag == "EnemyShell")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);
                    objectHP--;
                }

            }


            //HPが０になったら子をDetachChildren()を用いて分離させる
            else
            {

                //エフェクトを生成(Quaternion.identity：エフェクトの回転)
                GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);

                //エフェクトを、指定秒数後に削除
                Destroy(effect, 2f);


                //子の分離
                this.gameObject.transform.DetachChildren();

                //子供にメッセージ送信
                LogObject1.SendMessage("hogehogeMessage");
                LogObject2.SendMessage("hogehogeMessage");
                LogObject3.SendMessage("hogehogeMessage");

                //最後に親のプレハブを消滅させる
                Destroy(gameObject);
            }

        }
    }

}
