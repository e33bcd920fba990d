/*
 * Drives the home screen: Start loads the tank and shell prefabs from Resources, reads the saved
 * clear count under the CLEARNo key, picks the player-one shell by that count and unlocks the
 * extra-stage button at 30 or more clears. The stage, extra-stage and VS button handlers fire a
 * shell from muzzle, and the first two also push Player1 backwards. Each of these three then
 * schedules a scene load by method name, so the shot is seen before the scene changes; the option
 * and reset handlers act at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;//シーン管理に必要　追加
using UnityEngine.EventSystems;  //イベントシステムに必要   追加
using UnityEngine.UI; //↑以上

public class Home : MonoBehaviour
{
    public GameObject N_TankBody1; // NタンクボディのGameObject
    public GameObject N_Turret1; // Nタレット    
    public Transform muzzle;  // 砲弾を発射する位置
    public GameObject Player1;// PlayerタンクのGameObject 

    //CLEAR数に応じたプレイヤー1の装備に必要な変数を用意
    private GameObject Shott_Shell1; //使用するショットの砲弾
    public GameObject N_Shell1; //プレイヤー１ショットプレハブ ノーマル
    public GameObject D_Shell1; //プレイヤー１ショットプレハブ D(5CLEAR後実装)
    public GameObject I_Shell1; //プレイヤー１ショットプレハブ I(10CLEAR後実装)
    public GameObject B_Shell1; //プレイヤー１ショットプレハブ B(15CLEAR後実装)
    public GameObject M_Shell1; //プレイヤー１ショットプレハブ M(20CLEAR後実装)
    public GameObject C_Shell1; //プレイヤー１ショットプレハブ C(25CLEAR後実装)
    public GameObject T_Shell1; //プレイヤー１ショットプレハブ T(30CLEAR後実装)

    public int CLEARNo; //CLEAR数を格納する整数
    private string CLEARNoKey; //CLEARNoのキー

    public float shotSpeed;//砲弾の飛ぶスピード
    public AudioSource Source; // 音を鳴らすgameObjectが持つAudioSourceコンポーネントを指定
    public AudioClip Shott; // 再生するAudioClipを指定

    public Button Extra_Stage;
    public GameObject Extra_Lock;
    public GameObject New_Text;

    // Start is called before the first frame update
    void Start()
    {
        // The extra-stage button starts disabled until 30 clears open it below.
        Extra_Stage.enabled = false;
        New_Text.SetActive(false);
        // 砲弾のプレハブをゲームオブジェクトに取得
        N_Shell1 = Resources.Load("Bullet_VS") as GameObject;
        N_TankBody1 = Resources.Load("TankBody_1N") as GameObject; // Nタンクボディプレハブ
        N_Turret1 = Resources.Load("Turret_1N") as GameObject; // Nタレットプレハブ  
        D_Shell1 = Resources.Load("PlayerShell_D") as GameObject; //プレイヤー１ショットプレハブ D
        I_Shell1 = Resources.Load("PlayerShell_I") as GameObject; //プレイヤー１ショットプレハブ I   
        B_Shell1 = Resources.Load("PlayerShell_B") as GameObject; //プレイヤー１ショットプレハブ B   
        M_Shell1 = Resources.Load("PlayerShell_M") as GameObject; //プレイヤー１ショットプレハブ M   
        C_Shell1 = Resources.Load("PlayerShell_C") as GameObject; //プレイヤー１ショットプレハブ C   
        T_Shell1 = Resources.Load("PlayerShell_T") as GameObject; //プレイヤー１ショットプレハブ T   

        // The normal shell is the default, kept for counts under 5, including the 0 that a missing
        // CLEARNo key gives.
        Shott_Shell1 = N_Shell1;

        //CLEARNoのキー代入
        CLEARNoKey = "CLEARNo";
        //CLEARNoの数をCLEARNoKeyに入れる 
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey, 0);

        // The extra stages open after the 30 normal stages.
        if (CLEARNo >= 30)
        {
            Extra_Stage.enabled = true;
            Extra_Lock.SetActive(false);
        }


        //CLEAR数に応じて5以上なら武器をRapidに変更
        if (CLEARNo >= 5 && CLEARNo < 10)
        {
            // Each five clears moves to the next shell in the chain D, I, B, M, C, T; for example
            // 12 clears falls in the 10 to 14 range and picks I_Shell1.
            Shott_Shell1 = D_Shell1;
            //CLEAR数に応じて10以上なら武器をTripleに変更                
        }
        else if (CLEARNo >= 10 && CLEARNo < 15)
        {
            Shott_Shell1 = I_Shell1;
            //CLEAR数に応じて15以上なら武器をRapid_Tripleに変更                
        }
        else if (CLEARNo >= 15 && CLEARNo < 20)
        {
            Shott_Shell1 = B_Shell1;
            //CLEAR数に応じて20以上なら武器をBShotに変更     
        }
        else if (CLEARNo >= 20 && CLEARNo < 25)
        {
            Shott_Shell1 = M_Shell1;
            //CLEAR数に応じて25以上なら武器をCRYSTALに変更  
        }
        else if (CLEARNo >= 25 && CLEARNo < 30)
        {
            Shott_Shell1 = C_Shell1;
            //CLEAR数に応じて30以上なら武器をTHUNDERに変更  
        }
        else if (CLEARNo == 30)
        {
            // The case for exactly 30 and the case for above 30 both end on T_Shell1, so any count
            // from 30 upward fires the same shell.
            Shott_Shell1 = T_Shell1;
            //CLEAR数に応じて31以上なら武器をTHUNDERに変更  
        }
        else if (CLEARNo > 30)
        {
            Shott_Shell1 = T_Shell1;
        }
    }

    //ステージ選択ボタンが押されたとき(プレイヤー１)
    public void OnStageSelectButtonClicked()
    {
        //クリック時に砲弾を発射
        var shellVS = Instantiate(Shott_Shell1, muzzle.position, muzzle.rotation);
        // The fired shell is the one Start chose from the clear count.
        Source.PlayOneShot(Shott);  // 指定されてるAudiClipを再生         
        var rigid = shellVS.GetComponent<Rigidbody>();
        rigid.AddForce(muzzle.forward * shotSpeed);

        //クリック時にプレイヤー１の機体を後退させる
        var rb = Player1.GetComponent<Rigidbody>();
        // Pushes the player tank along its own backward direction as recoil, with a fixed force of
        // 5000 units.
        rb.AddForce(Player1.transform.forward * (-5000));
        // Invoke calls LoadTitle by name after 1.5 seconds, leaving time for the shot and recoil
        // to play before the Title scene replaces this one; renaming LoadTitle without changing
        // this string stops the scene from loading.
        Invoke("LoadTitle", 1.5f);
    }

    //ステージ選択ボタンが押されたとき(プレイヤー１) EX
    public void OnEXTRASTAGEButtonClicked()
    {
        //クリック時に砲弾を発射
        var shellVS = Instantiate(Shott_Shell1, muzzle.position, muzzle.rotation);
        Source.PlayOneShot(Shott);  // 指定されてるAudiClipを再生         
        var rigid = shellVS.GetComponent<Rigidbody>();
        rigid.AddForce(muzzle.forward * shotSpeed);

        //クリック時にプレイヤー１の機体を後退させる
        var rb = Player1.GetComponent<Rigidbody>();
        rb.AddForce(Player1.transform.forward * (-5000));
        // Same as the stage handler, but after 1.5 seconds it loads Title_EX through LoadTitleEX.
        Invoke("LoadTitleEX", 1.5f);
    }

    void LoadTitle()
    {
        SceneManager.LoadScene("Title");
    }

    void LoadTitleEX()
    {
        SceneManager.LoadScene("Title_EX");
    }

    //オプションボタンが押されたとき
    public void OnOptionButtonClicked()
    {
        SceneManager.LoadScene("OPTION");
    }

    //VSボタンが押されたとき
    public void OnVSButtonClicked()
    {
        //クリック時に砲弾を発射
        var shellVS = Instantiate(N_Shell1, muzzle.position, muzzle.rotation);
        // The VS button fires the normal shell whatever the clear count, plays no sound and moves
        // no tank before loading VS one second later.
        var rigid = shellVS.GetComponent<Rigidbody>();
        rigid.AddForce(muzzle.forward * shotSpeed);

        Invoke("LoadVS", 1f);
    }

    void LoadVS()
    {
        SceneManager.LoadScene("VS");
    }

    //リセットボタンを押したときにPlayerPrefsのキーをリセットする
    public void OnResetButtonClicked()
    {
        // Wipes every PlayerPrefs key, not only CLEARNo, so the saved Level and the per-stage
        // highScore keys read by the option screen also fall back to their defaults.
        PlayerPrefs.DeleteAll();
    }
}
