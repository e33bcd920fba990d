/*
 * Simulates water on a trigger volume. Player, Enemy or Object bodies that enter get waterDrag and
 * angularDrag. On exit, their drag is set to 0 and their angular drag to 0.05, not to whatever
 * values they had before.
 */
using UnityEngine;

public class Water_Drag : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    private Rigidbody rb;

    //水中の抵抗の強さ
    public float waterDrag;
   
    //水中の回転抵抗
    public float angularDrag = 10f;


    void OnTriggerEnter(Collider other)
    {

        // Each object with these tags needs a Rigidbody, because the drag assignments use the
        // component directly.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Object")
        {

            rb = other.gameObject.GetComponent<Rigidbody>();

            // 水の抵抗により移動速度をダウン
            rb.drag = waterDrag;

            //水の抵抗で回転を抑える
            rb.angularDrag = angularDrag;



        }


    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Object")
        {
            rb = other.gameObject.GetComponent<Rigidbody>();

            // 抵抗を元に戻す
            rb.drag = 0;

            //回転抵抗を元に戻す
            rb.angularDrag = 0.05f;
        }
    }
}
