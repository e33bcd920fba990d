/*
 * Unlocks shell buttons on the equipment screen by saved clear count. Start reads CLEARNo and
 * hides every player-two shell object and player-two lock marker when Title.getScene() returns one
 * of D-1 to D-5. It then disables the twelve D to T buttons for both players and calls Initialize.
 * Initialize enables buttons and hides lock markers in steps of five clears, so the disabling in
 * Start must come first or it would undo the unlocks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;//シーン管理に必要　追加
using UnityEngine.UI;

public class Lock_Shell : MonoBehaviour
{
    //CLEAR数の格納変数を設定
    public int CLEARNo;
    private string CLEARNoKey;

    //プレイヤーショット1
    //装備ボタン
    public Button D_Shell_Button;
    public Button I_Shell_Button;
    public Button B_Shell_Button;
    public Button M_Shell_Button;
    public Button C_Shell_Button;
    public Button T_Shell_Button;

    //プレイヤーショット2
    //装備ボタン
    public Button N_Shell2_Button;
    public Button D_Shell2_Button;
    public Button I_Shell2_Button;
    public Button B_Shell2_Button;
    public Button M_Shell2_Button;
    public Button C_Shell2_Button;
    public Button T_Shell2_Button;
    //プレイヤーショット2（PAIR時のみ使用するゲームオブジェクト）
    public GameObject N_Shell2;
    public GameObject D_Shell2; //プレイヤー2ショットプレハブ D
    public GameObject I_Shell2; //プレイヤー2ショットプレハブ I 
    public GameObject B_Shell2; //プレイヤー2ショットプレハブ B 
    public GameObject M_Shell2; //プレイヤー2ショットプレハブ M 
    public GameObject C_Shell2; //プレイヤー2ショットプレハブ C 
    public GameObject T_Shell2; //プレイヤー2ショットプレハブ T 

    //装備ロック表示用
    //プレイヤーショット１
    public GameObject D_Shell_Lock;
    public GameObject I_Shell_Lock;
    public GameObject B_Shell_Lock;
    public GameObject M_Shell_Lock;
    public GameObject C_Shell_Lock;
    public GameObject T_Shell_Lock;
    //プレイヤーショット2
    public GameObject D_Shell2_Lock;
    public GameObject I_Shell2_Lock;
    public GameObject B_Shell2_Lock;
    public GameObject M_Shell2_Lock;
    public GameObject C_Shell2_Lock;
    public GameObject T_Shell2_Lock;

    // Start is called before the first frame update
    void Start()
    {
        // This value is replaced at once by the saved count, which is 0 when the CLEARNo key does
        // not exist.
        CLEARNo = 0;
        //CLEARNoのキー代入
        CLEARNoKey = "CLEARNo";
        //CLEARNoの数をCLEARNoKeyに入れる 
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);

        //NORMAL時のみ使用
        if (Title.getScene() == "D-1" || Title.getScene() == "D-2" || Title.getScene() == "D-3"
            || Title.getScene() == "D-4" || Title.getScene() == "D-5")
        {
            //Player2のショットを設定しないようにする。
            N_Shell2.SetActive(false);
            D_Shell2.SetActive(false);
            I_Shell2.SetActive(false);
            B_Shell2.SetActive(false);
            M_Shell2.SetActive(false);
            C_Shell2.SetActive(false);
            T_Shell2.SetActive(false);

            //Player2のロックを表示しないようにする。
            D_Shell2_Lock.SetActive(false);
            I_Shell2_Lock.SetActive(false);
            B_Shell2_Lock.SetActive(false);
            M_Shell2_Lock.SetActive(false);
            C_Shell2_Lock.SetActive(false);
            T_Shell2_Lock.SetActive(false);
        }

        //初期状態では追加装備は、押せない状態
        D_Shell_Button.enabled = false;
        I_Shell_Button.enabled = false;
        B_Shell_Button.enabled = false;
        M_Shell_Button.enabled = false;
        C_Shell_Button.enabled = false;
        T_Shell_Button.enabled = false;
        // Player-two buttons start disabled too; N_Shell2_Button is not among them, so the
        // player-two normal shell keeps whatever state the scene gave it.
        D_Shell2_Button.enabled = false;
        I_Shell2_Button.enabled = false;
        B_Shell2_Button.enabled = false;
        M_Shell2_Button.enabled = false;
        C_Shell2_Button.enabled = false;
        T_Shell2_Button.enabled = false;

        //CLEAR数に応じて装備を解放する
        Initialize();
    }

    void Initialize()
    {
        //CLEAR数が5以上ならDを解放
        if (CLEARNo >= 5)
        {
            // Each unlock enables the button components for both players and hides both lock
            // markers; in D-1 to D-5 the player-two markers were already hidden by Start, and
            // hiding them again changes nothing.
            D_Shell_Button.enabled = true;
            D_Shell2_Button.enabled = true;
            D_Shell_Lock.SetActive(false);
            D_Shell2_Lock.SetActive(false);
        }
        //CLEAR数が10以上ならIを解放                
        if (CLEARNo >= 10)
        {
            I_Shell_Button.enabled = true;
            I_Shell2_Button.enabled = true;
            I_Shell_Lock.SetActive(false);
            I_Shell2_Lock.SetActive(false);
        }
        //CLEAR数が15以上ならBを解放                
        if (CLEARNo >= 15)
        {
            B_Shell_Button.enabled = true;
            B_Shell2_Button.enabled = true;
            B_Shell_Lock.SetActive(false);
            B_Shell2_Lock.SetActive(false);

        }
        //CLEAR数が20以上ならMを解放     
        if (CLEARNo >= 20)
        {
            M_Shell_Button.enabled = true;
            M_Shell2_Button.enabled = true;
            M_Shell_Lock.SetActive(false);
            M_Shell2_Lock.SetActive(false);

        }
        //CLEAR数が25以上ならCを解放  
        if (CLEARNo >= 25)
        {
            C_Shell_Button.enabled = true;
            C_Shell2_Button.enabled = true;
            C_Shell_Lock.SetActive(false);
            C_Shell2_Lock.SetActive(false);
        }
        //CLEAR数が30以上ならTを解放  
        if (CLEARNo >= 30)
        {
            // T is the last step, so any count of 30 or more unlocks every shell.
            T_Shell_Button.enabled = true;
            T_Shell2_Button.enabled = true;
            T_Shell_Lock.SetActive(false);
            T_Shell2_Lock.SetActive(false);



        }

    }
}
