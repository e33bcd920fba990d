/*
 * A breakable wall that counts only collisions faster than 60 units of relative speed. A Rock
 * costs 10 HP and shows a blast, and a Shell or EnemyShell costs 1. Once HP is zero or below, the
 * next fast collision of any tag shows the large blast, detaches the children, sends
 * DestroyMessage to Wall and destroys this object.
 */
using UnityEngine;

public class DestroyWall : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //カンの効果音
    public AudioClip kan;
    public AudioSource Source;

    //objectのHP
    public int objectHP;

    public GameObject Wall;

    // Use this for initialization
    void Start()
    {
        //AudioSourceコンポーネントをキャッシュする
        Source = GetComponent<AudioSource>();

    }

    //tagがShellのオブジェクトが当たったり、強い力で何かが当たるとHPが減っていき、0になると爆発と共に消える。
    //オブジェクトが当たった時、壊れた時にそれぞれ違う効果音がなる。
    void OnCollisionEnter(Collision other)
    {
        //強い力で呑まれたら
        if (other.relativeVelocity.magnitude > 60)
        {
            // With HP 25, three Rock hits take it to 15, 5 and -5, and the fourth fast collision
            // breaks the wall. The hit that crosses zero never breaks it by itself.
            if (objectHP > 0)
            {
                if (other.gameObject.tag == "Rock")
                {
                    //爆発エフェクトを付与して2秒で消滅
                    GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
                    Destroy(effect, 2f);

                    //効果音を鳴らす
                    Source.PlayOneShot(kan);
                    //HPを減らす
                    objectHP = objectHP - 10;
                }

                //対象がプレイヤーなら
                if (other.gameObject.tag == "Shell")
                {
                    //効果音を鳴らす
                    Source.PlayOneShot(kan);
                    //HPを減らす
                    objectHP--;
                }

                //対象が敵なら
                if (other.gameObject.tag == "EnemyShell")
                {
                    //効果音を鳴らす
                    Source.PlayOneShot(kan);

                    //HPを減らす
                    objectHP--;
                }
            }

            else
            {

                //爆発エフェクトを付与して2秒で消滅
                GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                Destroy(effect, 2f);

                //子オブジェクトを切り離す
                gameObject.transform.DetachChildren();

                //FallRockを始めるための関数を付与
                Wall.SendMessage("DestroyMessage");

                //オブジェクトを破壊
                Destroy(gameObject);
            }
        }
    }
}
