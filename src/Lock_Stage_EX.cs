using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extra-stage list; its unlocks count only clears beyond 30.
/// </summary>
public class Lock_Stage_EX : MonoBehaviour
{
    //CLEAR数の格納変数を設定
    public int CLEARNo;
    private string CLEARNoKey;

    public Button[] Stage_Button;
    public GameObject[] Stage_Lock;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 1; i <= Stage_Button.Length; i++)
        {
            Stage_Button[i - 1].enabled = false;
        }

        CLEARNo = 0;
        //CLEARNoのキー代入
        CLEARNoKey = "CLEARNo";
        //CLEARNoの数をCLEARNoKeyに入れる 
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);

        // The first eleven buttons stay disabled until Initialize unlocks them by clears; the
        // array needs at least eleven entries.
        Stage_Button[0].enabled = false;
        Stage_Button[1].enabled = false;
        Stage_Button[2].enabled = false;
        Stage_Button[3].enabled = false;
        Stage_Button[4].enabled = false;
        Stage_Button[5].enabled = false;
        Stage_Button[6].enabled = false;
        Stage_Button[7].enabled = false;
        Stage_Button[8].enabled = false;
        Stage_Button[9].enabled = false;
        Stage_Button[10].enabled = false;

        Initialize();
    }

    void Initialize()
    {
        // With 33 clears, extra stages 1 to 3 lose their lock icons; at 30 or fewer the loop does
        // not run.
        for (int i = 1; i <= CLEARNo - 30; i++)
        {
            Stage_Button[i - 1].enabled = true;
            Stage_Lock[i - 1].SetActive(false);
        }

    }
}
