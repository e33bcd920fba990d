/*
 * Fills the option screen from saved data: Start reads Level and CLEARNo, derives the next-score
 * target from the level, and totals the saved high scores of each cleared stage. The slider
 * handler writes the BGM mixer parameter, and the return button reloads HOME.
 */
using UnityEngine;
using UnityEngine.SceneManagement;//シーン管理に必要　追加
using UnityEngine.EventSystems;  //イベントシステムに必要   追加
using UnityEngine.UI;
using UnityEngine.Audio; //↑以上

public class Option : MonoBehaviour
{

    //オプションシーンにData格納用
    //格納用整数型変数Level

    public static int Level;
    private string LevelKey;
    public Text Level_Text;
    public GameObject Score;

    //格納用整数型変数Stage_No
    private int Stage_No;

    // BGM用
    public AudioSource Source;
    
    //CLEAR数の格納変数
    public int CLEARNo;
    private string CLEARNoKey;
    public Text CLEAR_Text; 
    private int Totalscore;
    private GameObject TotalScoreLabel;
    public Text TotalscoreText;

    private int highScore;
    private string highScoreKey;
    private GameObject HighScoreLabel;

    private int Nextscore;
    private GameObject NextScoreLabel;
    public Text NextscoreText;

    public AudioMixer audioMixer;

    // Start is called before the first frame update
    void Start()
    {
        //LevelのKey代入
        LevelKey = "Level";
        //PlayerPrefsのLevelKey("Level")を呼び出し、なければLevel=1にする。
        Level = PlayerPrefs.GetInt(LevelKey, 1);
        Level_Text.text = Level.ToString();

        // Level 1 targets 15000 and level 2 targets 40000; any other level, including ones above
        // 2, shows 999999.
        if (Level == 1)
        {
            Nextscore = 15000;
        }
        if (Level == 2)
        {
            Nextscore = 40000;
        }
        if (Level != 1 && Level != 2)
        {
            Nextscore = 999999;
        }       
        
        //CLEARNoのキー代入
        CLEARNoKey = "CLEARNo";
        //CLEARNoの数をCLEARNoKeyに入れる 
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);
        CLEAR_Text.text = CLEARNo.ToString();
        // Stage keys run from highScore1 upward, so with 3 clears the total is highScore1 +
        // highScore2 + highScore3, and any missing key adds 0.
        for (int i = 1; i <= CLEARNo; i++)
        {
            //highScoreのkey代入
            highScoreKey = "highScore" + i;
            //highScoreのKeyをPlayerPreafsから呼びだし、highScoreに入る
            highScore = PlayerPrefs.GetInt(highScoreKey, 0);
            Totalscore = Totalscore + highScore;
        }
        TotalscoreText.text = Totalscore.ToString();
        NextscoreText.text = Nextscore.ToString();
        
    }

    //ステージ一覧に戻るボタンが押されたとき
    public void OnRETURNButtonClicked()
    {
        SceneManager.LoadScene("HOME");
    }

    public void ChangeMusicVolume(float vol)
    {
        // Sets the mixer parameter exposed under the name BGM to the slider value.
        audioMixer.SetFloat("BGM", vol);
    }
}
