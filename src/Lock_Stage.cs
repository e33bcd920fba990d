using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unlocks one stage button per clear, in array order.
/// </summary>
public class Lock_Stage : MonoBehaviour
{
    //CLEAR数の格納変数を設定
    public int CLEARNo;
    private string CLEARNoKey;

    public Button[] Stage_Button;
    public GameObject[] Stage_Lock;

    // Start is called before the first frame update
    void Start()
    {
        // Every button starts disabled, so the button count sets how many stages exist.
        for (int i = 1; i <= Stage_Button.Length; i++)
        {
            Stage_Button[i - 1].enabled = false;
        }

        CLEARNo = 0;
        //CLEARNoのキー代入
        CLEARNoKey = "CLEARNo";
        //CLEARNoの数をCLEARNoKeyに入れる 
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);

        Initialize();
    }

    void Initialize()
    {
        // Stops at the last button, since extra-stage clears take CLEARNo past the list.
        for (int i = 1; i <= CLEARNo && i <= Stage_Button.Length; i++)
        {
            Stage_Button[i - 1].enabled = true;
            Stage_Lock[i - 1].SetActive(false);
        }

    }
}
