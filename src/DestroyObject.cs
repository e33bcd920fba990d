/*
 * Gives an object hit points that only collisions faster than 60 relative speed can affect. While
 * HP is above zero, such a contact always spawns the small effect; Enemy, Shell and EnemyShell
 * tags cost a point, and Object tags only play the sound. A fast contact at zero HP spawns the
 * large effect and destroys the object.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    //爆発エフェクト
    public GameObject effectPrefab;
    public GameObject effectPrefab2;

    //衝突音
    public AudioClip kan;
    public AudioSource Source;

    //オブジェクトのHP
    public int objectHP;

    public Rigidbody _rigidbody;


    void Start()
    {
        Source = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision other)
    {
        // Slower contacts, including slow shells, are ignored entirely, with no sound and no HP
        // loss.
        if (other.relativeVelocity.magnitude > 60f)

        {
            //オブジェクトのHP>0
            if (objectHP > 0)
            {
                //戦車にぶつかると
                if (other.gameObject.tag == "Enemy")
                {
                    Source.PlayOneShot(kan);

                    objectHP--;
                }

                //物体にぶつかると音を鳴らす
                if (other.gameObject.tag == "Object")
                {
                    Source.PlayOneShot(kan);
                }
                //玉にぶつかると
                if (other.gameObject.tag == "Shell")
                {
                    Source.PlayOneShot(kan);
                    objectHP--;
                }
                //敵の玉にぶつかると
                if (other.gameObject.tag == "EnemyShell")
                {
                    Source.PlayOneShot(kan);
                    objectHP--;
                }

                //爆発エフェクト
                GameObject explosion = (GameObject)Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
                Destroy(explosion, 2.0f);
            }

            //オブジェクトのHP<=0
            else
            {
                GameObject explosion = (GameObject)Instantiate(effectPrefab2, this.transform.position, Quaternion.identity);
                Destroy(explosion, 2.0f);

                // HP is not checked after it is lowered, so the object survives the hit that
                // reaches zero and is destroyed by the next fast contact.
                Destroy(this.gameObject);
            }
        }
    }
}
