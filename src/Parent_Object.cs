/*
 * Breaks a parent that holds three child objects. Fast collisions over 60 units per second from
 * Enemy, Shell or EnemyShell each play the clang and take one objectHP, while Object contacts only
 * play it. The first fast hit once HP is zero spawns a 1-second effect, detaches the children,
 * sends ParentDeadMessage to all three so they regain their collider and gravity, and removes the
 * parent one second later.
 */
using UnityEngine;

public class Parent_Object : MonoBehaviour
{
    public GameObject effectPrefab2;//壊れた時のエフェクト
    public AudioClip kan; //効果音（消滅時）
    public AudioSource Source; //音を鳴らす

    public int objectHP;    //なんか消滅させる用
    private bool Dead;

    public GameObject ChildObject1;
    public GameObject ChildObject2;
    public GameObject ChildObject3;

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

        if (other.relativeVelocity.magnitude > 60)//速さが60より大きい時に判定
        {

            // With objectHP 3, three fast tagged hits bring HP to zero. The breaking hit is a
            // fourth fast contact, which may carry any tag or none.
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
            else if (!Dead)
            {

                //エフェクトを生成(Quaternion.identity：エフェクトの回転)
                GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);

                //エフェクトを、指定秒数後に削除
                Destroy(effect, 1f);



                //子を分離させて
                this.gameObject.transform.DetachChildren();


                //子供にメッセージ送信
                ChildObject1.SendMessage("ParentDeadMessage");
                ChildObject2.SendMessage("ParentDeadMessage");
                ChildObject3.SendMessage("ParentDeadMessage");

                // Dead keeps a further fast hit within this second from repeating the break and the
                // messages.
                Dead = true;
                Destroy(gameObject, 1f); //親削除
            }

        }
    }

}
