/*
 * Makes a tree that topples after enough shots. Each Shell or EnemyShell hit plays the clang and
 * takes one objectHP. A hit once HP is zero removes all Rigidbody constraints so physics can tip
 * the tree, and spawns a 3-second effect 5 units above it. Once the tree is felled, an Enemy
 * contact faster than 60 units per second turns the tree into a Shell, pushes the enemy along the
 * tree's forward axis and destroys the tree 20 seconds later.
 */
using UnityEngine;

public class TreeFall : MonoBehaviour
{
    public GameObject effectPrefab; //消滅時のエフェクト
    private GameObject effect;//Instantiateを外で回収
    public Vector3 effect_Pos;
    public AudioClip kan; //効果音（消滅時）
    public AudioSource Source; //音を鳴らす

    public int objectHP;
    public float force;

    private Rigidbody rb;

    //重心を操作したい
    public Vector3 center = new Vector3(0, -0.2f, 0);

    // Start is called before the first frame update
    void Start()
    {
        // 重心を設定
        rb = GetComponent<Rigidbody>();
        // The centre of mass is set in local space, 0.2 below the origin by default.
        rb.centerOfMass = center;
    }

    void OnCollisionEnter(Collision other)
    {
        //Shellに当たった時
        if (other.gameObject.tag == "Shell")
        {
            //効果音
            this.Source.PlayOneShot(this.kan);


            //親
            if (objectHP > 0)
            {
                objectHP--;
            }

            else
            {
                //倒れる
                rb.constraints = RigidbodyConstraints.None;
                //エフェクト
                effect_Pos = transform.position;
                // Every hit at zero HP repeats this, spawning another effect each time.
                effect_Pos.y = effect_Pos.y + 5f;
                effect = Instantiate(effectPrefab, effect_Pos, Quaternion.identity);
                Destroy(effect, 3f);
            }

        }

        //EnemyShell当たった時
        if (other.gameObject.tag == "EnemyShell")
        {
            //効果音
            this.Source.PlayOneShot(this.kan);


            //親
            if (objectHP > 0)
            {
                objectHP--;
            }

            else
            {
                //倒れる
                rb.constraints = RigidbodyConstraints.None;
                //エフェクト
                effect_Pos = transform.position;
                effect_Pos.y = effect_Pos.y + 5f;

                effect = Instantiate(effectPrefab, effect_Pos, Quaternion.identity);
                Destroy(effect, 3f);
            }

        }
        //Enemyに当たった時
        if (other.gameObject.tag == "Enemy")
        {

            //効果音
            this.Source.PlayOneShot(this.kan);


            //当たった時に速度判定
            if (objectHP == 0)
            {
                // Only a felled tree reacts here. objectHP must be exactly 0, and the decrements
                // above never take it below zero.
                if (other.relativeVelocity.magnitude > 60)
                {
                    // 力を与える
                    gameObject.tag = "Shell";

                    other.rigidbody.AddForce(transform.forward * force); //中心から前方向に対して力を与える

                    Destroy(gameObject, 20f);
                }
            }

        }




    }
}
