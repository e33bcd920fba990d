/*
 * Drives a log that starts as a weightless body with its capsule collider off. When
 * hogehogeMessage arrives, as sent by Parent_LogObject, it turns the collider on, enables gravity
 * and retags itself Shell. After that, each collision faster than 60 units per second with an
 * object carrying a Rigidbody pushes that object along the log's forward axis by force, plays the
 * bowling clip and schedules the log's destruction in 20 seconds.
 */
using UnityEngine;

public class LogShott : MonoBehaviour
{

    //接触した時に
    //ぶつかった物に力を加えたい

    //変数
    private Rigidbody m_Rigidbody;
    public float speed;
    public float force;

    public AudioClip Bowling;
    public AudioSource Source;



    // Start is called before the first frame update
    void Start()
    {
        //CapsuleColliderを消滅させたいけど消滅させるとObjectの子供のみならず、親のdestroyが出来ない

        this.GetComponent<CapsuleCollider>().enabled = false;

        //重力を持たせない
        GetComponent<Rigidbody>().useGravity = false;


        this.Source = GetComponent<AudioSource>();

    }
    //子供とわかれる
    void hogehogeMessage()
    {
        //うごかせるように変える
        this.GetComponent<CapsuleCollider>().enabled = true;

        //重力を持たせる
        GetComponent<Rigidbody>().useGravity = true;

        //タグをShellにする
        gameObject.tag = "Shell";
    }



    void OnCollisionEnter(Collision other)
    {
        
        {

        if (other.relativeVelocity.magnitude > 60 && other.rigidbody != null)
        {
            // 力を与える
            other.rigidbody.AddForce(transform.forward * force); //中心から前方向に対して力を与える
            //音再生
            this.Source.PlayOneShot(this.Bowling);

            Destroy(gameObject, 20f);



        }
        }


    }
}
