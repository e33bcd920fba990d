/*
 * Runs the extra stage-select screen in the same way as the normal one, but for the twelve stages
 * EX-1 to EX-12, which are sent to Score as 31 to 42. Stage_No keeps a global numbering from 30 to
 * 41, so every lookup in Stage_Image subtracts 30 to get a preview index from 0 to 11. Start loads
 * the saved level and clear count. NEXT runs PLANSwait, which can start more than one scenery
 * effect for a single stage before it loads PLANS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title_EX : MonoBehaviour
{
    /// <summary>
    /// Static stage name such as "EX-7", or null after the normal stage-select screen has started;
    /// it is read through getScene.
    /// </summary>
    public static string Scene;
    public static int Level;
    string LevelKey;
    public GameObject Score;
    /// <summary>
    /// Holds the twelve extra-stage previews at indices 0 to 11.
    /// </summary>
    public GameObject[] Stage_Image;
    /// <summary>
    /// Global stage index: 30 means EX-1, and the preview shown is Stage_Image[Stage_No - 30].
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
        Level = PlayerPrefs.GetInt(LevelKey, 1);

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

        star = Star.GetComponent<Image>();
        star.sprite = Level_Star.GetComponent<Image>().sprite;

        Scene = "EX-1";
        // The normal-stage choice is cleared, so PLANS does not add its scenery.
        Title.Scene = null;
        // 30 is EX-1 in the global numbering, so the first lookup reaches preview 0.
        Stage_No = 30;
        EF_Storm.SetActive(false);
        EF_Snow.SetActive(false);
        EF_Bomber.SetActive(true);
        EF_Cloud.SetActive(false);
        EF_Fire.SetActive(false);
        EF_Bill.SetActive(false);

        RectTransform rectTransform = ScrollArea.GetComponent<RectTransform>();

        CLEARNoKey = "CLEARNo";
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);

        // The thresholds differ from the normal screen. Under 36 clears sets y to -300, 36 to 41
        // sets it to 0, and 42 to 47 sets it to 300; for example, CLEARNo 40 gives 0. From 48 up
        // no branch runs, and the position laid out in the scene stays.
        if (CLEARNo < 36)
        {
            rectTransform.localPosition = new Vector3(0, -300, 0);
        }
        else if (CLEARNo < 42)
        {
            rectTransform.localPosition = new Vector3(0, 0, 0);
        }
        else if (CLEARNo < 48)
        {
            rectTransform.localPosition = new Vector3(0, 300, 0);
        }
    }

    /// <summary>
    /// Works as on the normal screen: only levels 2 and 3 change the star and Level.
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
        ADMOD.SendMessage("DestroyMessage");

        SceneManager.LoadScene("HOME");
    }

    public void OnEX1ButtonClicked()
    {
        Scene = "EX-1";
        // The message numbers 31 to 42 continue after the normal screen's 30 and are always one
        // more than Stage_No.
        Score.SendMessage("StageSelectMessage", 31);
        // Subtracting 30 turns the previous global index back into a preview slot; EX-1 uses slot
        // 0.
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[0].SetActive(true);
        Stage_No = 30;
    }

    public void OnEX2ButtonClicked()
    {
        Scene = "EX-2";
        Score.SendMessage("StageSelectMessage", 32);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[1].SetActive(true);
        Stage_No = 31;
    }

    public void OnEX3ButtonClicked()
    {
        Scene = "EX-3";
        Score.SendMessage("StageSelectMessage", 33);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[2].SetActive(true);
        Stage_No = 32;
    }

    public void OnEX4ButtonClicked()
    {
        Scene = "EX-4";
        Score.SendMessage("StageSelectMessage", 34);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[3].SetActive(true);
        Stage_No = 33;
    }

    public void OnEX5ButtonClicked()
    {
        Scene = "EX-5";
        Score.SendMessage("StageSelectMessage", 35);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[4].SetActive(true);
        Stage_No = 34;
    }

    public void OnEX6ButtonClicked()
    {
        Scene = "EX-6";
        Score.SendMessage("StageSelectMessage", 36);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[5].SetActive(true);
        Stage_No = 35;
    }

    public void OnEX7ButtonClicked()
    {
        Scene = "EX-7";
        Score.SendMessage("StageSelectMessage", 37);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[6].SetActive(true);
        Stage_No = 36;
    }

    public void OnEX8ButtonClicked()
    {
        Scene = "EX-8";
        Score.SendMessage("StageSelectMessage", 38);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[7].SetActive(true);
        Stage_No = 37;
    }

    public void OnEX9ButtonClicked()
    {
        Scene = "EX-9";
        Score.SendMessage("StageSelectMessage", 39);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[8].SetActive(true);
        Stage_No = 38;
    }

    public void OnEX10ButtonClicked()
    {
        Scene = "EX-10";
        Score.SendMessage("StageSelectMessage", 40);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[9].SetActive(true);
        Stage_No = 39;
    }

    public void OnEX11ButtonClicked()
    {
        Scene = "EX-11";
        Score.SendMessage("StageSelectMessage", 41);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[10].SetActive(true);
        Stage_No = 40;
    }

    public void OnEX12ButtonClicked()
    {
        Scene = "EX-12";
        Score.SendMessage("StageSelectMessage", 42);
        Stage_Image[Stage_No - 30].SetActive(false);
        Stage_Image[11].SetActive(true);
        Stage_No = 41;
    }

    public void OnNEXTButtonClicked()
    {
        StartCoroutine(PLANSwait());
    }

    IEnumerator PLANSwait()
    {
        // A stage listed under two effects gets both. For example, EX-7 plays the storm and the
        // cloud.
        if (Scene == "EX-1" || Scene == "EX-7" || Scene == "EX-8")
        {
            EF_Storm.SetActive(true);
        }
        // The checks are independent ifs, not else-if, which is what lets a stage collect several
        // effects. EX-1 to EX-6 get one effect each, while EX-8 gets storm and snow, EX-9 snow and
        // fire, EX-10 bomber and fire, EX-11 bomber and EF_Bill, and EX-12 cloud and EF_Bill.
        if (Scene == "EX-2" || Scene == "EX-9" || Scene == "EX-8")
        {
            EF_Snow.SetActive(true);
        }
        if (Scene == "EX-3" || Scene == "EX-11" || Scene == "EX-10")
        {
            EF_Bomber.SendMessage("EF_BomberMessage");
        }
        if (Scene == "EX-4" || Scene == "EX-7" || Scene == "EX-12")
        {
            EF_Cloud.SetActive(true);
        }
        if (Scene == "EX-5" || Scene == "EX-9" || Scene == "EX-10")
        {
            EF_Fire.SetActive(true);
        }
        if (Scene == "EX-6" || Scene == "EX-11" || Scene == "EX-12")
        {
            EF_Bill.SetActive(true);
        }

        // Follows the same three one-second steps as the normal screen, hiding the preview at
        // Stage_No - 30.
        yield return new WaitForSeconds(1);
        Stage_Image[Stage_No-30].SetActive(false);
        yield return new WaitForSeconds(1);
        ADMOD.SendMessage("DestroyMessage");
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("PLANS");
    }

    public static int getPlayer1_Level()
    {
        return Level;
    }

    /// <summary>
    /// Returns the extra stage name, or null once the normal stage-select screen's Start has run.
    /// </summary>
    public static string getScene()
    {
        return Scene;
    }
}
