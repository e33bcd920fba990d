/*
 * Runs a minute-and-seconds countdown with an mm:ss display and steps a light's intensity through
 * four Inspector values as time falls. The bands are over 130 up to 165, over 90 up to 130, over
 * 30 up to 90, and 10 or less. When no band matches, the light keeps its last value. At zero it
 * sends PlayerDeadMessage to Player every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer_Light : MonoBehaviour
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

    void Start()
    {
        totalTime = minute * 60 + seconds;
        oldSeconds = 0f;
        timerText = GetComponentInChildren<Text>();
        Lt = D_Light.GetComponent<Light>();
    }

    void Update()
    {
        // totalTime is rebuilt from minute and seconds each frame, so those two fields carry the
        // count between frames.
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

        // Between 10 and 30 seconds no branch matches, so the light stays at Bright3 until the
        // last ten seconds switch it to Bright4.
        if (totalTime <= 165f && totalTime > 130f)
        {
            Lt.intensity = Bright1;
        }
        else if (totalTime <= 130f && totalTime > 90f)
        {
            Lt.intensity = Bright2;
        }
        else if (totalTime <= 90f && totalTime > 30f)
        {
            Lt.intensity = Bright3;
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
