/*
 * Runs a countdown with an mm:ss display that stages events as time falls. Trains appear and a
 * bell rings, then BOSS_T's constraints are cleared and Heri1 and Heri2 appear. Through all of it,
 * a light's intensity and colour step through five bands. When time runs out it loads the Title
 * scene, and Update returns early from then on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer_TOWN : MonoBehaviour
{
    public float totalTime;
    [SerializeField]
    private int minute;
    [SerializeField]
    private float seconds;
    private float oldSeconds;
    private Text timerText;
    public GameObject D_Light;
    Light Lt;
    public float Bright1;//240秒
    public float Bright2;//180秒
    public float Bright3;//90秒
    public float Bright4;//30秒
    public float Bright5;//00秒
    public GameObject Train;
    public GameObject Train1;
    public GameObject Train2;
    public GameObject Heri1;
    public GameObject Heri2;
    public AudioClip Bell;
    public AudioSource Source;
    public GameObject BOSS_T;
    Rigidbody BOSSrb;

    void Start()
    {
        totalTime = minute * 60 + seconds;
        oldSeconds = 0f;
        timerText = GetComponentInChildren<Text>();
        Lt = D_Light.GetComponent<Light>();
        BOSSrb = BOSS_T.GetComponent<Rigidbody>();

        Train.SetActive(false);
        Train1.SetActive(false);
        Train2.SetActive(false);
        Heri1.SetActive(false);
        Heri2.SetActive(false);
    }

    void Update()
    {
        //0秒以下ならここから処理しない
        if (totalTime <= 0f)
        {
            return;
        }
        totalTime = minute * 60 + seconds;
        totalTime -= Time.deltaTime;
        // With minute 4 and seconds 30, a 0.02-second frame gives 269.98, leaving minute 4 and
        // seconds 29.98, and the first band begins.
        minute = (int)totalTime / 60;
        seconds = totalTime - minute * 60;

        //タイマー表示更新
        if ((int)seconds != (int)oldSeconds)
        {
            timerText.text = minute.ToString("00") + ":" + ((int)seconds).ToString("00");
        }
        oldSeconds = seconds;

        if (totalTime <= 270f && totalTime > 240f)
        {
            Train.SetActive(true);
            Train1.SetActive(true);
            Train2.SetActive(true);

            // The bell plays while the light still differs from Bright1, which holds on the band's
            // first frame. Once the next line sets it, later frames skip the sound. If Bright1
            // equals the light's starting intensity, the bell never plays.
            if (Lt.intensity != Bright1)
            {
                Source.PlayOneShot(Bell);
            }
            Lt.intensity = Bright1;
            Lt.color = new Color(0.956862747f, 0.7058824f, 0.509803951f);
        }
        else if (totalTime <= 240f && totalTime > 180f)
        {
            Lt.intensity = Bright2;
            Lt.color = new Color(0.8f, 0.47058824f, 0.211764708f);

            // Clearing every constraint lets physics move and rotate BOSS_T from here on. The
            // assignment repeats each frame in the band.
            BOSSrb.constraints = RigidbodyConstraints.None;
            Heri1.SetActive(true);
            Heri2.SetActive(true);
        }
        else if (totalTime <= 180f && totalTime > 90f)
        {
            Lt.intensity = Bright3;
            Lt.color = new Color(0.019607844f, 0.101960786f, 0.6392157f);
        }
        else if (totalTime <= 90f && totalTime > 30f)
        {
            Lt.intensity = Bright4;
        }
        else if (totalTime <= 30f)
        {
            Lt.intensity = Bright5;
        }

        if (totalTime <= 0f)
        {
            // The guard at the top returns once totalTime is at or below zero, so this load runs
            // only on the frame the count first crosses zero.
            SceneManager.LoadScene("Title");
        }
    }
}
