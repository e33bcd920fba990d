/*
 * Drives a timed sequence from a countdown with no text display. As time falls it changes a
 * light's intensity and colour, then activates BOSS_1, BOSS_2 and Partner, then ExtraStage, and
 * finally loads the HOME scene. Start hides all four objects first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer_T6 : MonoBehaviour
{
    public float totalTime;
    [SerializeField]
    private int minute;
    [SerializeField]
    private float seconds;
    public GameObject D_Light;
    Light Lt;
    public float Bright1;//10秒
    public float Bright2;//8秒
    public float Bright3;//5秒
    public AudioSource Source;

    public GameObject BOSS_1;
    public GameObject BOSS_2;
    public GameObject Partner;
    public GameObject ExtraStage;

    // Start is called before the first frame update
    void Start()
    {
        totalTime = minute * 60 + seconds;
        Lt = D_Light.GetComponent<Light>();

        BOSS_1.SetActive(false);
        BOSS_2.SetActive(false);
        Partner.SetActive(false);
        ExtraStage.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //0秒以下ならここから処理しない
        if (totalTime <= 0f)
        {
            // This checks the value left by the previous frame, because totalTime is rebuilt only
            // after the guard.
            return;
        }

        totalTime = minute * 60 + seconds;
        totalTime -= Time.deltaTime;
        minute = (int)totalTime / 60;
        seconds = totalTime - minute * 60;

        if (totalTime <= 13f && totalTime > 10f)
        {
            Lt.intensity = Bright1;
            Lt.color = new Color(0.956862747f, 0.7058824f, 0.509803951f);
        }
        else if (totalTime <= 10f && totalTime > 8f)
        {
            Lt.intensity = Bright2;
            Lt.color = new Color(0.8f, 0.47058824f, 0.211764708f);

            // These calls repeat on each frame in the band. The objects stay active afterward
            // because nothing here turns them off.
            BOSS_1.SetActive(true);
            BOSS_2.SetActive(true);
            Partner.SetActive(true);
        }
        else if (totalTime <= 8f && totalTime > 5f)
        {
            Lt.intensity = Bright3;
            Lt.color = new Color(0.019607844f, 0.101960786f, 0.6392157f);

            ExtraStage.SetActive(true);
        }
        else if (totalTime <= 5f)
        {
            // Reached once five seconds or less remain, before the zero guard ever applies. HOME
            // must be in the build settings for LoadScene to find it by name.
            SceneManager.LoadScene("HOME");
        }
    }
}
