/*
 * Counts down from the Inspector minute and seconds and shows the time as mm:ss in a child Text.
 * The text turns red at one minute or less. Once time is up, it sends PlayerDeadMessage to Player
 * on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public float totalTime;
    [SerializeField]
    private int minute;
    [SerializeField]
    private float seconds;
    private float oldSeconds;
    private Text timerText;
    public GameObject Player;

    void Start()
    {
        totalTime = minute * 60 + seconds;
        oldSeconds = 0f;
        timerText = GetComponentInChildren<Text>();
    }

    void Update()
    {
        // The running count lives in minute and seconds. With minute 1 and seconds 5.3, a
        // 0.3-second frame gives 65.0, and that leaves minute 1 and seconds 5.0.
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

        //1分以下で赤色表示
        if (totalTime <= 60f)
        {
            timerText.color = new Color(1.0f, 0f, 0f, 1.0f);
        }

        if (totalTime <= 0f)
        {
            Player.SendMessage("PlayerDeadMessage");
        }
    }
}
