/*
 * Runs the normal stage-select screen. On start it reads the saved level and clear count from
 * PlayerPrefs, shows the matching star sprite, scrolls the list toward the stages reached, and
 * selects D-1 by default. Each stage button stores its stage name in the static Scene, tells Score
 * which stage from 1 to 30 was picked, and swaps the visible preview in Stage_Image; Stage_No
 * remembers which preview is shown. NEXT runs PLANSwait, which plays the scenery effect for the
 * chosen stage group and loads PLANS after three one-second pauses. getScene and getPlayer1_Level
 * expose the static choice and level to other scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives the load of PLANS. It holds a stage name such as "D-3", or null after
    /// the extra-stage screen has started, and is read through getScene.
    /// </summary>
    public static string Scene;
    /// <summary>
    /// Saved player level, also static and read through getPlayer1_Level. Start reloads it from
    /// PlayerPrefs, and LevelUpMessage may raise it to 2 or 3 without writing it back.
    /// </summary>
    public static int Level;
    string LevelKey;
    public GameObject Score;
    /// <summary>
    /// Previews indexed 0 to 29 in button order. Each stage button uses its stage number minus one
    /// as the index, so the array needs at least 30 entries.
    /// </summary>
    public GameObject[] Stage_Image;
    /// <summary>
    /// Index of the preview now shown. Every button hides this one before showing its own.
    /// </summary>
    int Stage_No = 0;
    public AudioSource Source;
    public GameObject EF_Storm;
    public GameObject EF_Snow;
    public GameObject EF_Bomber;
    public GameObject EF_Cloud;
    public GameObject EF_Fire;
    public GameObject EF_Bill;
    public GameObject ScrollArea;
    /// <summary>
    /// Count of cleared stages read from PlayerPrefs; Start uses it here only to pick the scroll
    /// start position.
    /// </summary>
    public int CLEARNo;
    string CLEARNoKey;
    public GameObject ADMOD;

    public GameObject Star;
    GameObject Level_Star;
    Image star;

	// Use this for initialization
	void Start ()
    {
        LevelKey = "Level";
        // A missing key yields 1, so a fresh save starts at level 1.
        Level = PlayerPrefs.GetInt(LevelKey, 1);

        // Levels 1 to 4 each have their own star prefab. Any other saved value, such as 0 or 5,
        // falls through to Star1.
        if (Level == 1)
        {
            Level_Star = Resources.Load("Star1") as GameObject;
        }
        else if (Level == 2)
        {
            Level_Star = Resources.Load("Star2") as GameObject;
        }
        else if (Level == 3)
        {
            Level_Star = Resources.Load("Star3") as GameObject;
        }
        else if (Level == 4)
        {
            Level_Star = Resources.Load("Star4") as GameObject;
        }
        else
        {
            Level_Star = Resources.Load("Star1") as GameObject;
        }

        // Only the sprite is copied from the loaded prefab's Image; the prefab itself is never
        // instantiated.
        star = Star.GetComponent<Image>();
        star.sprite = Level_Star.GetComponent<Image>().sprite;

        // D-1 is the default choice and matches Stage_No 0 and the first preview, so NEXT works
        // even if no stage button is pressed.
        Scene = "D-1";
        // The extra-stage choice is cleared, so PLANS does not take it for this one.
        Title_EX.Scene = null;
        // Reset so that the first button press hides preview 0.
        Stage_No = 0;
        EF_Storm.SetActive(false);
        EF_Snow.SetActive(false);
        // The bomber object stays active from the start. Unlike the other effects, PLANSwait
        // triggers it with EF_BomberMessage instead of activating it.
        EF_Bomber.SetActive(true);
        EF_Cloud.SetActive(false);
        EF_Fire.SetActive(false);
        EF_Bill.SetActive(false);

        RectTransform rectTransform = ScrollArea.GetComponent<RectTransform>();

        CLEARNoKey = "CLEARNo";
        // A missing key yields 0, which places the list in its first band.
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);

        // Every five clears move the list up by 450 units. For example, CLEARNo 7 takes the second
        // branch and sets y to -650, while 12 gives -200. A count of 31 or more matches no branch
        // and leaves the position as laid out in the scene.
        if (CLEARNo < 5)
        {
            rectTransform.localPosition = new Vector3(0, -1100, 0);
        }
        else if (CLEARNo < 10)
        {
            rectTransform.localPosition = new Vector3(0, -650, 0);
        }
        else if (CLEARNo < 15)
        {
            rectTransform.localPosition = new Vector3(0, -200, 0);
        }
        else if (CLEARNo < 20)
        {
            rectTransform.localPosition = new Vector3(0, 250, 0);
        }
        else if (CLEARNo < 25)
        {
            rectTransform.localPosition = new Vector3(0, 700, 0);
        }
        else if (CLEARNo < 31)
        {
            rectTransform.localPosition = new Vector3(0, 1150, 0);
        }
    }

    /// <summary>
    /// Called by name through SendMessage. Only 2 and 3 change the star and Level; any other number
    /// reapplies the current star sprite unchanged.
    /// </summary>
    void LevelUpMessage(int LevelNo)
    {
        if (LevelNo == 2)
        {
            Level_Star = Resources.Load("Star2") as GameObject;
            Level = 2;
        }
        else if (LevelNo == 3)
        {
            Level_Star = Resources.Load("Star3") as GameObject;
            Level = 3;
        }

        star = Star.GetComponent<Image>();
        star.sprite = Level_Star.GetComponent<Image>().sprite;
    }

    public void OnRETURNButtonClicked()
    {
        // ADMOD is told to destroy before the scene change, the same step PLANSwait takes before
        // loading PLANS.
        ADMOD.SendMessage("DestroyMessage");

        SceneManager.LoadScene("HOME");
    }

    public void OnD1ButtonClicked()
    {
        Scene = "D-1";
        // Stage numbers run from 1 to 30 across the six groups of five and are always one more
        // than the preview index. This button sends 1 and shows preview 0.
        Score.SendMessage("StageSelectMessage", 1);
        // The old preview is hidden before the new one is shown. When the same button is pressed
        // twice, the image is hidden and then shown again, so it stays visible.
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[0].SetActive(true);
        Stage_No = 0;
    }

    public void OnD2ButtonClicked()
    {
        Scene = "D-2";
        Score.SendMessage("StageSelectMessage", 2);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[1].SetActive(true);
        Stage_No = 1;
    }

    public void OnD3ButtonClicked()
    {
        Scene = "D-3";
        Score.SendMessage("StageSelectMessage", 3);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[2].SetActive(true);
        Stage_No = 2;
    }

    public void OnD4ButtonClicked()
    {
        Scene = "D-4";
        Score.SendMessage("StageSelectMessage", 4);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[3].SetActive(true);
        Stage_No = 3;
    }

    public void OnD5ButtonClicked()
    {
        Scene = "D-5";
        Score.SendMessage("StageSelectMessage", 5);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[4].SetActive(true);
        Stage_No = 4;
    }

    public void OnI1ButtonClicked()
    {
        Scene = "I-1";
        Score.SendMessage("StageSelectMessage", 6);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[5].SetActive(true);
        Stage_No = 5;
    }

    public void OnI2ButtonClicked()
    {
        Scene = "I-2";
        Score.SendMessage("StageSelectMessage", 7);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[6].SetActive(true);
        Stage_No = 6;
    }

    public void OnI3ButtonClicked()
    {
        Scene = "I-3";
        Score.SendMessage("StageSelectMessage", 8);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[7].SetActive(true);
        Stage_No = 7;
    }

    public void OnI4ButtonClicked()
    {
        Scene = "I-4";
        Score.SendMessage("StageSelectMessage", 9);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[8].SetActive(true);
        Stage_No = 8;
    }

    public void OnI5ButtonClicked()
    {
        Scene = "I-5";
        Score.SendMessage("StageSelectMessage", 10);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[9].SetActive(true);
        Stage_No = 9;
    }

    public void OnB1ButtonClicked()
    {
        Scene = "B-1";
        Score.SendMessage("StageSelectMessage", 11);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[10].SetActive(true);
        Stage_No = 10;
    }

    public void OnB2ButtonClicked()
    {
        Scene = "B-2";
        Score.SendMessage("StageSelectMessage", 12);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[11].SetActive(true);
        Stage_No = 11;
    }

    public void OnB3ButtonClicked()
    {
        Scene = "B-3";
        Score.SendMessage("StageSelectMessage", 13);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[12].SetActive(true);
        Stage_No = 12;
    }

    public void OnB4ButtonClicked()
    {
        Scene = "B-4";
        Score.SendMessage("StageSelectMessage", 14);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[13].SetActive(true);
        Stage_No = 13;
    }

    public void OnB5ButtonClicked()
    {
        Scene = "B-5";
        Score.SendMessage("StageSelectMessage", 15);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[14].SetActive(true);
        Stage_No = 14;
    }

    public void OnM1ButtonClicked()
    {
        Scene = "M-1";
        Score.SendMessage("StageSelectMessage", 16);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[15].SetActive(true);
        Stage_No = 15;
    }

    public void OnM2ButtonClicked()
    {
        Scene = "M-2";
        Score.SendMessage("StageSelectMessage", 17);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[16].SetActive(true);
        Stage_No = 16;
    }

    public void OnM3ButtonClicked()
    {
        Scene = "M-3";
        Score.SendMessage("StageSelectMessage", 18);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[17].SetActive(true);
        Stage_No = 17;
    }

    public void OnM4ButtonClicked()
    {
        Scene = "M-4";
        Score.SendMessage("StageSelectMessage", 19);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[18].SetActive(true);
        Stage_No = 18;
    }

    public void OnM5ButtonClicked()
    {
        Scene = "M-5";
        Score.SendMessage("StageSelectMessage", 20);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[19].SetActive(true);
        Stage_No = 19;
    }

    public void OnC1ButtonClicked()
    {
        Scene = "C-1";
        Score.SendMessage("StageSelectMessage", 21);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[20].SetActive(true);
        Stage_No = 20;
    }

    public void OnC2ButtonClicked()
    {
        Scene = "C-2";
        Score.SendMessage("StageSelectMessage", 22);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[21].SetActive(true);
        Stage_No = 21;
    }

    public void OnC3ButtonClicked()
    {
        Scene = "C-3";
        Score.SendMessage("StageSelectMessage", 23);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[22].SetActive(true);
        Stage_No = 22;
    }

    public void OnC4ButtonClicked()
    {
        Scene = "C-4";
        Score.SendMessage("StageSelectMessage", 24);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[23].SetActive(true);
        Stage_No = 23;
    }

    public void OnC5ButtonClicked()
    {
        Scene = "C-5";
        Score.SendMessage("StageSelectMessage", 25);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[24].SetActive(true);
        Stage_No = 24;
    }

    public void OnT1ButtonClicked()
    {
        Scene = "T-1";
        Score.SendMessage("StageSelectMessage", 26);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[25].SetActive(true);
        Stage_No = 25;
    }

    public void OnT2ButtonClicked()
    {
        Scene = "T-2";
        Score.SendMessage("StageSelectMessage", 27);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[26].SetActive(true);
        Stage_No = 26;
    }

    public void OnT3ButtonClicked()
    {
        Scene = "T-3";
        Score.SendMessage("StageSelectMessage", 28);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[27].SetActive(true);
        Stage_No = 27;
    }

    public void OnT4ButtonClicked()
    {
        Scene = "T-4";
        Score.SendMessage("StageSelectMessage", 29);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[28].SetActive(true);
        Stage_No = 28;
    }

    public void OnT5ButtonClicked()
    {
        Scene = "T-5";
        Score.SendMessage("StageSelectMessage", 30);
        Stage_Image[Stage_No].SetActive(false);
        Stage_Image[29].SetActive(true);
        Stage_No = 29;
    }

    public void OnVSButtonClicked()
    {
        // Goes straight to PLANS_VS without setting Scene or sending DestroyMessage to ADMOD.
        SceneManager.LoadScene("PLANS_VS");
    }

    public void OnNEXTButtonClicked()
    {
        // Runs as a coroutine so the effect can play through the timed pauses before the scene
        // loads.
        StartCoroutine(PLANSwait());
    }

    IEnumerator PLANSwait()
    {
        // Only the group letter matters, because each set of five stages shares one effect. A
        // Scene that matches no group, such as null, plays no effect but still loads PLANS.
        if (Scene == "D-1" || Scene == "D-2" || Scene == "D-3" || Scene == "D-4" || Scene == "D-5")
        {
            EF_Storm.SetActive(true);
        }
        else if (Scene == "I-1" || Scene == "I-2" || Scene == "I-3" || Scene == "I-4" || Scene == "I-5")
        {
            EF_Snow.SetActive(true);
        }
        else if (Scene == "B-1" || Scene == "B-2" || Scene == "B-3" || Scene == "B-4" || Scene == "B-5")
        {
            EF_Bomber.SendMessage("EF_BomberMessage");
        }
        else if (Scene == "M-1" || Scene == "M-2" || Scene == "M-3" || Scene == "M-4" || Scene == "M-5")
        {
            EF_Cloud.SetActive(true);
        }
        else if (Scene == "C-1" || Scene == "C-2" || Scene == "C-3" || Scene == "C-4" || Scene == "C-5")
        {
            EF_Fire.SetActive(true);
        }
        else if (Scene == "T-1" || Scene == "T-2" || Scene == "T-3" || Scene == "T-4" || Scene == "T-5")
        {
            EF_Bill.SetActive(true);
        }
     
        // Each pause is one second, so PLANS loads about three seconds after NEXT: the effect
        // plays first, then the preview is hidden, then ADMOD is told to destroy.
        yield return new WaitForSeconds(1);
        Stage_Image[Stage_No].SetActive(false);
        yield return new WaitForSeconds(1);
        ADMOD.SendMessage("DestroyMessage");
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("PLANS");
    }

    /// <summary>
    /// Static, so other scenes can read the level without a reference to this component.
    /// </summary>
    public static int getPlayer1_Level()
    {
        return Level;
    }

    /// <summary>
    /// Returns the stage name chosen here, or null once the extra-stage screen's Start has run.
    /// </summary>
    public static string getScene()
    {
        return Scene;
    }
}
