/*
 * Derives the player's level from the sum of saved stage high scores and shows score details when
 * a stage is chosen. Start adds highScore1 through highScore(CLEARNo), maps the total to a level
 * and saves it under Level. On a one-step rise from the saved level, it shows level-up panels,
 * plays a sound and sends LevelUpMessage to Canvas. StageSelectMessage fills the labels for a
 * chosen stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score_Stage : MonoBehaviour
{
    public Text TotalscoreText;
    public Text highScoreText;
    public Text NextscoreText;
    int Totalscore;
    public GameObject TotalScoreLabel;
    int highScore;
    public GameObject HighScoreLabel;
    int Nextscore;
    public GameObject NextScoreLabel;
    public int CLEARNo;
    string CLEARNoKey;
    public int Level;
    string LevelKey;
    int Level_P;
    public string StageName;
    public int StageNo;
    string highScoreKey;
    public AudioSource Source;
    public AudioClip pon;
    public GameObject Panel_L2;
    public GameObject Panel_L3;
    public GameObject Canvas;

    // Use this for initialization
    void Start()
    {
        Source = GetComponent<AudioSource>();
        LevelKey = "Level";
        // Read before the new level is saved below, so it holds the level stored by the previous
        // run.
        Level_P = PlayerPrefs.GetInt(LevelKey, 0);
        NextScoreLabel.SetActive(false);
        TotalScoreLabel.SetActive(false);
        HighScoreLabel.SetActive(false);
        CLEARNoKey = "CLEARNo";
        CLEARNo = PlayerPrefs.GetInt (CLEARNoKey, 0);
        // When CLEARNo is 0 the loop is skipped and the total stays 0; missing keys count as 0.
        for (int i=1; i <= CLEARNo; i++) { 
        highScoreKey = "highScore" + i;
            highScore = PlayerPrefs.GetInt(highScoreKey, 0);
            Totalscore = Totalscore + highScore;
        }
        // Below 15000 none of these match, and Level keeps its Inspector value. For example, 9000
        // + 8000 = 17000 gives level 2 and a next target of 40000.
        if (Totalscore >= 15000 && Totalscore<40000) { 
            Level = 2;
        }
        if (Totalscore >= 40000 && Totalscore < 120000)
        {
            Level = 3;
        }
        if (Totalscore >= 120000)
        {
            Level = 4;
        }
        LevelKey = "Level";
        PlayerPrefs.SetInt(LevelKey, Level);

        if (Panel_L2 != null)
        {
            Panel_L2.SetActive(false);
        }
        if (Panel_L3 != null)
        {
            Panel_L3.SetActive(false);
        }
        if (Level == 1) {
            Nextscore = 15000;
        }
        else if (Level == 2)
        {
            Nextscore =40000;
            // Level-up feedback fires only when the saved level is exactly one lower; a jump such
            // as 1 to 3 shows nothing.
            if (Level_P == 1)
            {
                Panel_L2.SetActive(true);
                Source.PlayOneShot(pon);
                Canvas.SendMessage("LevelUpMessage", 2);

            }
        }
        else if (Level == 3)
        {
            Nextscore = 120000;
            if (Level_P == 2)
            {
                Panel_L2.SetActive(true);
                Panel_L3.SetActive(true);
                Source.PlayOneShot(pon);
                Canvas.SendMessage("LevelUpMessage", 3);
                 }
        }
        else
        {
            // For level 4, or any value outside 1 to 3, no next target is set, and only the sound
            // plays when rising from level 3.
            if (Level_P == 3)
            {
                Source.PlayOneShot(pon);
             }
        }

    }
    /// <summary>
    /// Invoked by name with the chosen stage number. Shows that stage's high score alongside the
    /// total computed in Start.
    /// </summary>
    void StageSelectMessage(int StageNo)
    {
        highScoreKey = "highScore" + StageNo;
       highScore = PlayerPrefs.GetInt(highScoreKey, 0);
        NextScoreLabel.SetActive(true);
        TotalScoreLabel.SetActive(true);
        HighScoreLabel.SetActive(true);
        if (Level==4)
        {
            NextscoreText.text = "Nothing";
            }
        else
        {
            NextscoreText.text =Nextscore.ToString();
        }
        TotalscoreText.text= Totalscore.ToString();
        highScoreText.text = highScore.ToString();

    }
}
