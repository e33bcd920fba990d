/*
 * Keeps the boss-fight object Enemy inactive until Player1 first enters this trigger, then
 * activates it and plays the alert clip. Trigger_ON limits this to once, so re-entering does
 * nothing.
 */
using UnityEngine;

public class Ship_Trigger : MonoBehaviour
{
    public GameObject Enemy; //ボス戦
    public AudioSource Source;
    public AudioClip Enemy_Sound;
    private bool Trigger_ON;

    // Start is called before the first frame update
    void Start()
    {
        this.Enemy.SetActive(false);

        this.Trigger_ON = false;
    }

    void OnTriggerEnter(Collider other)
    {
        //プレイヤーのみに反応させる
        if (!Trigger_ON)
        {

            if (other.gameObject.name == "Player1")
            {
                Enemy.SetActive(true); //タンク稼働

                //音再生
                this.Source.PlayOneShot(Enemy_Sound);

                this.Trigger_ON = true; //一度きりにする
            }
        }


    }

}
