/*
 * A turret that fires enemyShellPrefab with the muzzle's rotation every timeOut seconds while a
 * Player-tagged collider is inside its trigger. Each shell is destroyed after DestroyTime seconds.
 * HorseDeadMessage quarters the interval, which raises the firing rate.
 */
using UnityEngine;

public class EnemyShotShell_BOSS_C : MonoBehaviour
{
    //生成するプレハブ
    public GameObject enemyShellPrefab;

    //撃つ速さ
    public float shotSpeed;

    //効果音、オブジェクトが消えるときに効果音がなるまでのタイマー
    public float timeOut;
    private float timeElapsed;
    public float DestroyTime;

    public Transform muzzle;

    //AudioSourceを入れる
    AudioSource Source;

    //効果音を入れる
    public AudioClip cannon2;

    bool ShottSwitch;

    // Use this for initialization
    void Start()
    {

        ShottSwitch = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ShottSwitch = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ShottSwitch = false;
        }
    }

    //func HorseDeadMessage() を実装する
    void HorseDeadMessage()
    {
        // Each call divides again, so a timeOut of 2 becomes 0.5, then 0.125 after a second call.
        timeOut = timeOut / 4;
    }

    // Update is called once per frame
    void Update()
    {

        // The timer runs even while no player is present, so a player entering after a long wait
        // gets a shot on the first frame.
        timeElapsed += Time.deltaTime;

        //ShottSwitchがtrueなら、タイマーが経過するたびにプレハブが生成される
        //Horseにメッセージを受け取ったらタイマーが進むのが早くなる
        if (ShottSwitch)
        {
            if (timeElapsed >= timeOut)
            {
                GameObject enemyShell = (GameObject)Instantiate(enemyShellPrefab, transform.position, muzzle.rotation);

                timeElapsed = 0;

                //DestroyTime秒で消滅する
                Destroy(enemyShell, DestroyTime);
            }
            

        }
    }
}
