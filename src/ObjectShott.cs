using UnityEngine;

/// <summary>
/// Child held still until its parent sends ParentDeadMessage, then it falls freely.
/// </summary>
public class ObjectShott : MonoBehaviour
{
    //変数
    private Rigidbody m_Rigidbody;


    // Start is called before the first frame update
    void Start()
    {
        //Colliderを消滅させたいけど消滅させるとObjectの子供のみならず、親のdestroyが出来ない
        this.GetComponent<Collider>().enabled = false;

        //重力を持たせない
        GetComponent<Rigidbody>().useGravity = false;

    }
    //子供とわかれる
    void ParentDeadMessage()
    {
        //うごかせるように変える
        this.GetComponent<Collider>().enabled = true;

        //重力を持たせる
        GetComponent<Rigidbody>().useGravity = true;
    }
}
