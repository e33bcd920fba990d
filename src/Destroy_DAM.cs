/*
 * Runs a dam that is worn down by fast impacts and then floods. Contacts faster than 60 units per
 * second from Enemy, Shell or EnemyShell objects each take one objectHP and play the clang, while
 * Object contacts only play it. The first fast hit after HP reaches zero breaks the dam: it spawns
 * the second effect, hides Wave_DAM, clears DAM_live and schedules its own removal in 12 seconds.
 * While broken, Update sprays water boxes from the muzzles every timeOut seconds for about
 * WaterStop seconds, then shows Wave and Ship once and plays the ship clip.
 */
using UnityEngine;

public class Destroy_DAM : MonoBehaviour
{
    public GameObject effectPrefab;//ダムの残機消滅の爆発エフェクト
    public GameObject effectPrefab2;
    public AudioClip kan;//ダムの残機消滅音
    public AudioSource Source;//音源
    public AudioClip water;//ダム決壊時

    //消滅するダムの残機
    public int objectHP;
    public bool DAM_live;        //ダムが壊れていないか


    public float timeOut;//水の発射タイミング
    private float timeElapsed;

    public float WaterStop;
    private float WaterTime;


    public GameObject Water_Box_Prefab;//水のプレハブ

    public GameObject Wave;//津波のプレハブ
    public GameObject Wave_DAM;//津波のプレハブ

    public Transform muzzle1;//ダムの発射口
    public Transform muzzle2;//ダムの発射口
    public Transform muzzle3;//ダムの発射口
    public Transform muzzle4;//ダムの発射口
    public Transform muzzle5;//ダムの発射口




    public GameObject Ship;//船のプレハブ
    public AudioClip Ship_Sound;




    // Start is called before the first frame update
    void Start()
    {
        //エフェクトと連動して取得　
        this.Source = GetComponent<AudioSource>();
        DAM_live = true;

        Wave.SetActive(false);//津波を起こさない
        Wave_DAM.SetActive(true);

        // Wave and Ship stay hidden until flooding ends. Wave_DAM stays visible until the dam
        // breaks.
        Ship.SetActive(false);//船を消す
    }


    private void OnCollisionEnter(Collision other)
    {

        // The speed gate covers every tag, so slow contacts change nothing, and the breaking hit
        // must also exceed 60.
        if (other.relativeVelocity.magnitude > 60)//速さが60より大きい時に判定

        {
            //ダムが生存している時
            if (objectHP > 0)
            {

                //敵の時
                if (other.gameObject.tag == "Enemy")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);
                    objectHP--;
                }
                //Objectに当たった時
                if (other.gameObject.tag == "Object")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);

                }
                if (other.gameObject.tag == "Shell")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);
                    objectHP--;
                }
                if (other.gameObject.tag == "EnemyShell")
                {
                    //効果音
                    this.Source.PlayOneShot(this.kan);
                    objectHP--;
                }

            }


            //ダムのHPが0以下になった時
            else if (DAM_live)
            {
                //エフェクトを生成
                GameObject effect = Instantiate(effectPrefab2, transform.position, Quaternion.identity);
                //エフェクトを、指定秒数後に削除
                Destroy(effect, 2f);

                // Clearing the flag blocks repeat breaks during the 12-second delay and also
                // starts the flooding branch in Update.
                DAM_live = false;//ダムが壊れたのでフラグを折る

                Wave_DAM.SetActive(false);

                //最後にダムを消滅
                Destroy(gameObject, 12f);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        //ダムが壊れた時
        if (!DAM_live)
        {
                // WaterTime grows only inside this branch, so spraying stops once it passes
                // WaterStop. With WaterStop 5, the dam sprays for about 5 seconds of frames.
                if (WaterStop >= WaterTime)//放水中
                {
                    WaterTime += Time.deltaTime;

                    timeElapsed += Time.deltaTime;

                    //放水のタイミング
                    if (timeElapsed >= timeOut)
                    {
                        //発射口から水が発射
                        GameObject Water_box3 = Instantiate(Water_Box_Prefab, muzzle1.position, transform.rotation); //上から
                        GameObject Water_box = Instantiate(Water_Box_Prefab, muzzle2.position, transform.rotation); //左から
                        GameObject Water_box1 = Instantiate(Water_Box_Prefab, muzzle3.position, transform.rotation); //右から
                        // The fourth and fifth muzzles are optional. Unlike the first three, they
                        // give the water their own rotation rather than the dam's.
                        if (muzzle4 != null)
                        {
                            GameObject Water_box4 = Instantiate(Water_Box_Prefab, muzzle4.position, muzzle4.rotation);
                        }
                        if (muzzle5 != null)
                        {
                            GameObject Water_box5 = Instantiate(Water_Box_Prefab, muzzle5.position, muzzle5.rotation);
                        }

                        //発射のタイミングで水の音
                        this.Source.PlayOneShot(this.water);

                        timeElapsed = 0f;
                        


                    }
                    



                }

                //放水が終わって津波を表示
                else if (!Wave.activeSelf)
                {

                    // Once flooding ends this runs a single time: the wave it shows keeps it from
                    // running again.
                    Wave.SetActive(true);



                    //津波の後に船
                    Ship.SetActive(true);

                    // Ship_Sound plays once, with the ship.
                    this.Source.PlayOneShot(this.Ship_Sound);

                }

        }

    }


}
