using UnityEngine;

/// <summary>
/// Water block that moves along its forward at speed from start.
/// </summary>
public class Water_Shott : MonoBehaviour
{

    public GameObject effectPrefab2;//壊れた時のエフェクト
    public AudioClip kan; //効果音（消滅時）
    public AudioClip cannon1;
    public AudioSource Source; //音を鳴らす

    public int objectHP;    //なんか消滅させる用


    //水の移動
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        //速度を設定する
        GetComponent<Rigidbody>().velocity = transform.forward * speed;

        // The other fields are not used in this class.
        this.Source = GetComponent<AudioSource>();
    }
}
