/*
 * Counts down with an mm:ss display and, in each band, sets both a light's intensity and one of
 * three fixed colours. The four intensity bands match the Bright field notes. The last band, under
 * ten seconds, changes intensity only and keeps the third colour. At zero it sends
 * PlayerDeadMessage to Player every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer_Light_nightfall : MonoBehaviour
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
    public float Bright1;//165秒
    public float Bright2;//130秒
    public float Bright3;//90秒
    public float Bright4;//10秒
    public GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        totalTime = minute * 60 + seconds;
        oldSeconds = 0f;
        timerText = GetComponentInChildren<Text>();
        Lt = D_Light.GetComponent<Light>();
    }

    void Update()
    {
        // With minute 2 and seconds 45.5, a 0.5-second frame gives totalTime 165, which enters the
        // first band, and leaves minute 2 and seconds 45.
        totalTime = minute * 60 + seconds;
        totalTime -= Time.deltaTime;
        minute = (int)totalTime / 60;
        seconds = totalTime - minute * 60;

        //タイマー表示更新
        if ((int)seconds != (int)oldSeconds)
        {
            timerText.text = minute.ToString("00") + ":" + ((int)seconds).ToString("00");
        }
        oldSeconds = seconds;

        // From 10 up to 30 seconds no branch matches, and the light keeps its third-band intensity
        // and colour.
        if (totalTime <= 165f && totalTime > 130f)
        {
            Lt.intensity = Bright1;
            // Colour and intensity are set on every frame in the band, so any other change to this
            // light is overwritten while the band holds.
            Lt.color = new Color(0.956862747f, 0.7058824f, 0.509803951f);
        }
        else if (totalTime <= 130f && totalTime > 90f)
        {
            Lt.intensity = Bright2;
            Lt.color = new Color(0.8f, 0.47058824f, 0.211764708f);
        }
        else if (totalTime <= 90f && totalTime > 30f)
        {
            Lt.intensity = Bright3;
            Lt.color = new Color(0.019607844f, 0.101960786f, 0.6392157f);
        }
        else if (totalTime <= 10f)
        {
            Lt.intensity = Bright4;
        }

        if (totalTime <= 0f)
        {
            Player.SendMessage("PlayerDeadMessage");
        }
    }
}
