using UnityEngine;

/// <summary>
/// Keeps this object at CLOUD's local position plus offset until the cloud reports it is dead.
/// </summary>
public class Follow_M : MonoBehaviour
{
    public Vector3 offset; //オブジェクトとの距離
    public bool CLOUD_live; //生存フラグの受け取り
    public GameObject CLOUD; //雲のオブジェクト







    // Start is called before the first frame update
    void Start()
    {

        CLOUD_live = true;


        this.updatePostion();
    }


    //大雨のメッセージ
    void hogehogeMessage()
    {
   
        // Called through SendMessage from Cloud_Object when the cloud dies.
        CLOUD_live = false;

    }

    // Update is called once per frame
    void LateUpdate()
    {

        this.updatePostion();

    }

    void updatePostion()
    {


        // Once false it stays false, so this stops reading CLOUD before that object is destroyed.
        if (CLOUD_live)
        {
            //CLOUDのスクリプト変数を受け取り（生存フラグのみ）
            Cloud_Object clo = CLOUD.GetComponent<Cloud_Object>();

            //CLOUDのスクリプトの生存フラグをこっちに送る
            CLOUD_live = clo.Cloud_live;

            //offset分移動
            Vector3 pos = CLOUD.transform.localPosition;
            // Uses CLOUD's local position, so both should share the same parent for the offset to
            // hold.
            transform.localPosition = pos + offset; //子の時はlocalPositionにして大丈夫

        }

    }

}
