/*
 * Moves a cloud at constant velocity along its forward axis, plays the wind clip, and removes the
 * cloud when its Z falls below a randomly chosen threshold or when Shell-tagged triggers have worn
 * its objectHP down. On either removal it clears Cloud_live and, if Enemy is set, sends
 * hogehogeMessage to it, so a linked object learns the cloud is gone.
 */
using UnityEngine;

public class Cloud_Object : MonoBehaviour
{
    //雲の挙動

    //変数//
    public float WaitTime;
    private float Cloud_Detach_Z; //デスポーンする座標
    public int Cloud_Drop_Z; //雲をデスポーンする座標

    public bool Cloud_live; //雲が生きているか判別用

    public float speed; //移動速度

    public GameObject Enemy; //大雨のスクリプト用

    public AudioClip kaze;
    public AudioSource Source;

    public int objectHP;


    void Start()
    {

        //雲を移動させている

        //speed設定と移動先の方向
        GetComponent<Rigidbody>().velocity = transform.forward * speed;

        //音
        this.Source = GetComponent<AudioSource>();
        Source.PlayOneShot(kaze);

        //初期の雲生存状態
        Cloud_live = true;

        // Half the clouds vanish 50 units earlier, at Cloud_Drop_Z + 50, and the rest at
        // Cloud_Drop_Z. With Cloud_Drop_Z of -100 the threshold is -50 or -100.
        int randum = Random.Range(0, 2);

        //海近くで消滅
        if (randum == 0)
        {
            Cloud_Detach_Z = 50 + Cloud_Drop_Z;
        }

        //砂浜近くで消滅
        else if (randum == 1)
        {
            Cloud_Detach_Z = Cloud_Drop_Z;
        }


    }

    // Update is called once per frame
    void Update()
    {
       

        //雲消滅条件
        Vector3 pos = this.gameObject.transform.position;
        float Z =  pos.z;

        // The test is a strict less-than on world Z, so only a cloud moving toward negative Z ever
        // reaches it.
        if (Z < Cloud_Detach_Z)
        {
            //雲消滅時の判別フラグをfalse
            Cloud_live = false;

            //大雨のスクリプトにメッセージを送る
            if (Enemy != null)
            {

                Enemy.SendMessage("hogehogeMessage");
            }

            //消滅
            Destroy(gameObject);
        }

       
    }

    //ぶつかったら壊れる　要耐久力
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Shell")
        {
            // Each Shell trigger costs one HP. A cloud placed with objectHP 0 dies on its first
            // hit.
            objectHP--;

            if (objectHP <= 0)
            {
                //雲消滅時の判別フラグをfalse
                Cloud_live = false;

                //大雨のスクリプトにメッセージを送る
                if (Enemy != null)
                {
                    Enemy.SendMessage("hogehogeMessage");
                }
                Destroy(gameObject);
            }
        }
    }
}
