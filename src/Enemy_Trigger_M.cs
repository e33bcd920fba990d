using UnityEngine;

/// <summary>
/// Swaps Enemy_Out for Enemy_In when the object named Player1 enters the trigger.
/// </summary>
public class Enemy_Trigger_M : MonoBehaviour
{
    public GameObject Enemy_In; //ステージ開始時
    public GameObject Enemy_Out; //ステージクリア時
    public AudioSource Source;
    public AudioClip Enemy_Sound;

    // Start is called before the first frame update
    void Start()
    {
        this.Enemy_In.SetActive(false);

    }

    void OnTriggerEnter(Collider other)
    {
        //プレイヤーのみに反応させる
        if (other.gameObject.name == "Player1")
        {
            //ステージ開始時
            Enemy_In.SetActive(true);
            Enemy_Out.SetActive(false);

            //音再生
            this.Source.PlayOneShot(Enemy_Sound);
        }


    }
}
