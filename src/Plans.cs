/*
 * Sets up a stage-preview scene and the selections carried into the next scene. Start reads the
 * chosen stage and player level from Title or Title_EX, shows the matching scenery, and loads the
 * shell, tank-body and turret prefabs from Resources. It also picks a random partner shell,
 * limited by the saved clear count. Shell buttons fire a test shell from the muzzle and store the
 * choice in static fields, which the static getters expose even after this object is gone. START
 * loads the chosen stage asynchronously behind a progress slider, and RETURN goes back to the
 * title scene that matches the stage kind.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Plans : MonoBehaviour
{
    /// <summary>
    /// Static selections read through the getters at the end of the class; as static fields they
    /// keep their values across scene loads until something sets them again.
    /// </summary>
    public static GameObject Player1_Shell;
    public static GameObject Player2_Shell;

    /// <summary>
    /// Player 1's body and turret follow the last Shell1 button pressed; Start sets them to the N
    /// pair.
    /// </summary>
    public static GameObject Player1_TankBody;
    public static GameObject Player1_Turret;

    /// <summary>
    /// The partner's body and turret start as the N pair, and only the C Shell2 button moves the
    /// turret away from N_Turret2.
    /// </summary>
    public static GameObject Player2_TankBody;
    public static GameObject Player2_Turret;

    public GameObject Player1;
    /// <summary>
    /// Captured in Start and restored by PlayerDeadMessage and PartnerDeadMessage.
    /// </summary>
    public Vector3 Player1_Rotation;
    public GameObject Player2;
    public Vector3 Player2_Rotation;
    /// <summary>
    /// Receives PartnerShellMessage with the partner's shell prefab, both from Player_Shell and
    /// from every Shell2 button.
    /// </summary>
    public GameObject PartnerShellPlan;

    /// <summary>
    /// Shell prefabs by kind: Shell1 is fired and stored for player 1, and Shell2 goes to the
    /// partner. For levels 1 to 3, Start overwrites the Shell1 and Shell2 fields from Resources;
    /// for any other level they keep whatever the scene assigned.
    /// </summary>
    public GameObject N_Shell1;
    public GameObject N_Shell2;
    public GameObject N_Shell3;

    public GameObject D_Shell1;
    public GameObject D_Shell2;
    public GameObject D_Shell3;

    public GameObject I_Shell1;
    public GameObject I_Shell2;
    public GameObject I_Shell3;

    public GameObject B_Shell1;
    public GameObject B_Shell2;
    public GameObject B_Shell3;

    public GameObject M_Shell1;
    public GameObject M_Shell2;
    public GameObject M_Shell3;

    public GameObject C_Shell1;
    public GameObject C_Shell2;
    public GameObject C_Shell3;

    public GameObject T_Shell1;
    public GameObject T_Shell2;
    public GameObject T_Shell3;


    /// <summary>
    /// Player 1 body and turret prefabs for each kind, loaded in Start; C also has a level-3
    /// turret, which OnC_Shell1ButtonClicked picks by level.
    /// </summary>
    public GameObject N_TankBody1;
    public GameObject N_Turret1;

    public GameObject D_TankBody1;
    public GameObject D_Turret1;

    public GameObject I_TankBody1;
    public GameObject I_Turret1;

    public GameObject B_TankBody1;
    public GameObject B_Turret1;

    public GameObject M_TankBody1;
    public GameObject M_Turret1;

    public GameObject C_TankBody1;
    public GameObject C_Turret1;
    public GameObject C_Turret1_L3;

    public GameObject T_TankBody1;
    public GameObject T_Turret1;


    /// <summary>
    /// Partner prefabs; N_TankBody2 is the body that every Shell2 button sets.
    /// </summary>
    public GameObject N_TankBody2;
    public GameObject N_Turret2;

    public GameObject D_TankBody2;
    public GameObject D_Turret2;

    /// <summary>
    /// Static so that the static getPlayer2_Turret can compare against them.
    /// </summary>
    public static GameObject C_Turret2;
    public static GameObject C_Turret2_L3;


    /// <summary>
    /// Position and direction from which each Shell1 button fires its test shell; shotSpeed scales
    /// the force added to that shell.
    /// </summary>
    public Transform muzzle;
    public Transform muzzle2;
    public float shotSpeed;

    /// <summary>
    /// Scenery roots for each kind; Start activates those that match the chosen stage, together
    /// with the plane of the same letter.
    /// </summary>
    public GameObject D_Scene;
    public GameObject I_Scene;
    public GameObject B_Scene;
    public GameObject M_Scene;
    public GameObject C_Scene;
    public GameObject T_Scene;

    public GameObject D_Plane;
    public GameObject I_Plane;
    public GameObject B_Plane;
    public GameObject M_Plane;
    public GameObject C_Plane;
    public GameObject T_Plane;

    /// <summary>
    /// Markers indexed 0 to 6 in button order N, D, I, B, M, C, T, so the array needs at least
    /// seven entries; Shell_No is the index shown now and starts at 0.
    /// </summary>
    public GameObject[] Shell_Text;
    int Shell_No;

    /// <summary>
    /// Saved clear count, overwritten in Start; each step of 5 unlocks one more partner shell kind
    /// in Player_Shell.
    /// </summary>
    public int CLEARNo;
    private string CLEARNoKey;

    private AsyncOperation async;

    [SerializeField]
    public GameObject loadUI;

    /// <summary>
    /// Taken from LSlider in OnSTARTButtonClicked, before LoadData first writes to it.
    /// </summary>
    private Slider slider;

    public GameObject LSlider;

    /// <summary>
    /// Stage name handed to LoadData.
    /// </summary>
    public string Get_Scene;
    /// <summary>
    /// Gets DestroyMessage before either scene change.
    /// </summary>
    public GameObject ADMOD;
    /// <summary>
    /// Hidden in Start and shown once START is pressed.
    /// </summary>
    public GameObject Controll;

    /// <summary>
    /// Set when Title_EX names an EX stage. It decides which title class supplies the level and
    /// stage name, and which title scene RETURN loads.
    /// </summary>
    bool EX_STAGE;

    /// <summary>
    /// Order matters here. EX_STAGE must be settled by the scene checks before the level branch
    /// picks Title or Title_EX. The shell fields must also be loaded before Player_Shell reads
    /// them.
    /// </summary>
    private void Start()
    {
        EX_STAGE = false;

        Controll.SetActive(false);

        CLEARNo = 0;
        CLEARNoKey = "CLEARNo";
        // GetInt returns 0 when the key was never saved, so with no saved count the partner can
        // only get the N shell.
        CLEARNo = PlayerPrefs.GetInt(CLEARNoKey);

        // Each standard letter group shows its own scenery. Only D stages also hide Player2, and
        // Player_Shell skips the partner message for D stages named by Title.
        if(Title.getScene() == "D-1" 
        || Title.getScene() == "D-2" 
        || Title.getScene() == "D-3"
        || Title.getScene() == "D-4" 
        || Title.getScene() == "D-5") {
            D_Scene.SetActive(true);
            D_Plane.SetActive(true);

            Player2.SetActive(false);

        }
        if(Title.getScene() == "I-1"
        || Title.getScene() == "I-2"
        || Title.getScene() == "I-3"
        || Title.getScene() == "I-4"
        || Title.getScene() == "I-5") {
            I_Scene.SetActive(true);
            I_Plane.SetActive(true);

        }
        if(Title.getScene() == "B-1"
        || Title.getScene() == "B-2"
        || Title.getScene() == "B-3"
        || Title.getScene() == "B-4"
        || Title.getScene() == "B-5") {
            B_Scene.SetActive(true);
            B_Plane.SetActive(true);

        }
        if(Title.getScene() == "M-1" 
        || Title.getScene() == "M-2"
        || Title.getScene() == "M-3"
        || Title.getScene() == "M-4"
        || Title.getScene() == "M-5") {
            M_Scene.SetActive(true);
            M_Plane.SetActive(true);

        }
        if(Title.getScene() == "C-1"
        || Title.getScene() == "C-2"
        || Title.getScene() == "C-3"
        || Title.getScene() == "C-4"
        || Title.getScene() == "C-5") {
            C_Scene.SetActive(true);
            C_Plane.SetActive(true);

        }
        if(Title.getScene() == "T-1"
        || Title.getScene() == "T-2"
        || Title.getScene() == "T-3"
        || Title.getScene() == "T-4"
        || Title.getScene() == "T-5") {
            T_Scene.SetActive(true);
            T_Plane.SetActive(true);

        }



        if(Title_EX.getScene() == "EX-1" || Title_EX.getScene() == "EX-7" || Title_EX.getScene() == "EX-8") {
            D_Scene.SetActive(true);
            D_Plane.SetActive(true);

            EX_STAGE = true;
        }

        if(Title_EX.getScene() == "EX-2" || Title_EX.getScene() == "EX-9" || Title_EX.getScene() == "EX-8") {
            I_Scene.SetActive(true);
            I_Plane.SetActive(true);

            EX_STAGE = true;
        }

        if(Title_EX.getScene() == "EX-3" || Title_EX.getScene() == "EX-10" || Title_EX.getScene() == "EX-11") {
            B_Scene.SetActive(true);
            B_Plane.SetActive(true);

            EX_STAGE = true;
        }

        if(Title_EX.getScene() == "EX-4" || Title_EX.getScene() == "EX-7" || Title_EX.getScene() == "EX-12") {
            M_Scene.SetActive(true);
            M_Plane.SetActive(true);

            EX_STAGE = true;
        }

        if(Title_EX.getScene() == "EX-5" || Title_EX.getScene() == "EX-9" || Title_EX.getScene() == "EX-10") {
            C_Scene.SetActive(true);
            C_Plane.SetActive(true);

            EX_STAGE = true;
        }

        if(Title_EX.getScene() == "EX-6" || Title_EX.getScene() == "EX-11" || Title_EX.getScene() == "EX-12") {
            T_Scene.SetActive(true);
            T_Plane.SetActive(true);

            EX_STAGE = true;
        }


        // Saved before play so the dead-message handlers can restore the starting facing.
        Player1_Rotation = Player1.transform.localEulerAngles;
        Player2_Rotation = Player2.transform.localEulerAngles;

        // Both branches load the same resource names and differ only in which title class reports
        // the level.
        if(!EX_STAGE) {

            if(Title.getPlayer1_Level() == 1) {
                // Only at level 1 does the partner's N shell differ from player 1's; at levels 2
                // and 3 both N fields load the same prefab.
                N_Shell1 = (GameObject)Resources.Load("Bullet_VS");
                N_Shell2 = (GameObject)Resources.Load("PartnerShell");

                D_Shell1 = (GameObject)Resources.Load("PlayerShell_D");
                D_Shell2 = (GameObject)Resources.Load("PlayerShell_D");

                I_Shell1 = (GameObject)Resources.Load("PlayerShell_I");
                I_Shell2 = (GameObject)Resources.Load("PlayerShell_I");

                B_Shell1 = (GameObject)Resources.Load("PlayerShell_B");
                B_Shell2 = (GameObject)Resources.Load("PlayerShell_B");

                M_Shell1 = (GameObject)Resources.Load("PlayerShell_M");
                M_Shell2 = (GameObject)Resources.Load("PlayerShell_M");

                C_Shell1 = (GameObject)Resources.Load("PlayerShell_C");
                C_Shell2 = (GameObject)Resources.Load("PlayerShell_C");

                T_Shell1 = (GameObject)Resources.Load("PlayerShell_T");
                T_Shell2 = (GameObject)Resources.Load("PlayerShell_T");
            }
            if(Title.getPlayer1_Level() == 2) {
                N_Shell1 = (GameObject)Resources.Load("Bullet_VS_L2");
                N_Shell2 = (GameObject)Resources.Load("Bullet_VS_L2");

                D_Shell1 = (GameObject)Resources.Load("PlayerShell_D_L2");
                D_Shell2 = (GameObject)Resources.Load("PlayerShell_D_L2");

                I_Shell1 = (GameObject)Resources.Load("PlayerShell_I_L2");
                I_Shell2 = (GameObject)Resources.Load("PlayerShell_I_L2");

                B_Shell1 = (GameObject)Resources.Load("PlayerShell_B_L2");
                B_Shell2 = (GameObject)Resources.Load("PlayerShell_B_L2");

                M_Shell1 = (GameObject)Resources.Load("PlayerShell_M_L2");
                M_Shell2 = (GameObject)Resources.Load("PlayerShell_M_L2");

                C_Shell1 = (GameObject)Resources.Load("PlayerShell_C_L2");
                C_Shell2 = (GameObject)Resources.Load("PlayerShell_C_L2");

                T_Shell1 = (GameObject)Resources.Load("PlayerShell_T_L2");
                T_Shell2 = (GameObject)Resources.Load("PlayerShell_T_L2");
            }
            if(Title.getPlayer1_Level() == 3) {
                N_Shell1 = (GameObject)Resources.Load("Bullet_VS_L3");
                N_Shell2 = (GameObject)Resources.Load("Bullet_VS_L3");

                D_Shell1 = (GameObject)Resources.Load("PlayerShell_D_L3");
                D_Shell2 = (GameObject)Resources.Load("PlayerShell_D_L3");

                I_Shell1 = (GameObject)Resources.Load("PlayerShell_I_L3");
                I_Shell2 = (GameObject)Resources.Load("PlayerShell_I_L3");

                B_Shell1 = (GameObject)Resources.Load("PlayerShell_B_L3");
                B_Shell2 = (GameObject)Resources.Load("PlayerShell_B_L3");

                M_Shell1 = (GameObject)Resources.Load("PlayerShell_M_L3");
                M_Shell2 = (GameObject)Resources.Load("PlayerShell_M_L3");

                C_Shell1 = (GameObject)Resources.Load("PlayerShell_C_L3");
                C_Shell2 = (GameObject)Resources.Load("PlayerShell_C_L3");

                T_Shell1 = (GameObject)Resources.Load("PlayerShell_T_L3");
                T_Shell2 = (GameObject)Resources.Load("PlayerShell_T_L3");
            }

        }
        else {

            if(Title_EX.getPlayer1_Level() == 1) {
                N_Shell1 = (GameObject)Resources.Load("Bullet_VS");
                N_Shell2 = (GameObject)Resources.Load("PartnerShell");

                D_Shell1 = (GameObject)Resources.Load("PlayerShell_D");
                D_Shell2 = (GameObject)Resources.Load("PlayerShell_D");

                I_Shell1 = (GameObject)Resources.Load("PlayerShell_I");
                I_Shell2 = (GameObject)Resources.Load("PlayerShell_I");

                B_Shell1 = (GameObject)Resources.Load("PlayerShell_B");
                B_Shell2 = (GameObject)Resources.Load("PlayerShell_B");

                M_Shell1 = (GameObject)Resources.Load("PlayerShell_M");
                M_Shell2 = (GameObject)Resources.Load("PlayerShell_M");

                C_Shell1 = (GameObject)Resources.Load("PlayerShell_C");
                C_Shell2 = (GameObject)Resources.Load("PlayerShell_C");

                T_Shell1 = (GameObject)Resources.Load("PlayerShell_T");
                T_Shell2 = (GameObject)Resources.Load("PlayerShell_T");
            }
            if(Title_EX.getPlayer1_Level() == 2) {
                N_Shell1 = (GameObject)Resources.Load("Bullet_VS_L2");
                N_Shell2 = (GameObject)Resources.Load("Bullet_VS_L2");

                D_Shell1 = (GameObject)Resources.Load("PlayerShell_D_L2");
                D_Shell2 = (GameObject)Resources.Load("PlayerShell_D_L2");

                I_Shell1 = (GameObject)Resources.Load("PlayerShell_I_L2");
                I_Shell2 = (GameObject)Resources.Load("PlayerShell_I_L2");

                B_Shell1 = (GameObject)Resources.Load("PlayerShell_B_L2");
                B_Shell2 = (GameObject)Resources.Load("PlayerShell_B_L2");

                M_Shell1 = (GameObject)Resources.Load("PlayerShell_M_L2");
                M_Shell2 = (GameObject)Resources.Load("PlayerShell_M_L2");

                C_Shell1 = (GameObject)Resources.Load("PlayerShell_C_L2");
                C_Shell2 = (GameObject)Resources.Load("PlayerShell_C_L2");

                T_Shell1 = (GameObject)Resources.Load("PlayerShell_T_L2");
                T_Shell2 = (GameObject)Resources.Load("PlayerShell_T_L2");
            }
            if(Title_EX.getPlayer1_Level() == 3) {
                N_Shell1 = (GameObject)Resources.Load("Bullet_VS_L3");
                N_Shell2 = (GameObject)Resources.Load("Bullet_VS_L3");

                D_Shell1 = (GameObject)Resources.Load("PlayerShell_D_L3");
                D_Shell2 = (GameObject)Resources.Load("PlayerShell_D_L3");

                I_Shell1 = (GameObject)Resources.Load("PlayerShell_I_L3");
                I_Shell2 = (GameObject)Resources.Load("PlayerShell_I_L3");

                B_Shell1 = (GameObject)Resources.Load("PlayerShell_B_L3");
                B_Shell2 = (GameObject)Resources.Load("PlayerShell_B_L3");

                M_Shell1 = (GameObject)Resources.Load("PlayerShell_M_L3");
                M_Shell2 = (GameObject)Resources.Load("PlayerShell_M_L3");

                C_Shell1 = (GameObject)Resources.Load("PlayerShell_C_L3");
                C_Shell2 = (GameObject)Resources.Load("PlayerShell_C_L3");

                T_Shell1 = (GameObject)Resources.Load("PlayerShell_T_L3");
                T_Shell2 = (GameObject)Resources.Load("PlayerShell_T_L3");
            }

        }



        // Bodies and turrets do not depend on the level, apart from the C turrets, whose L3
        // variants are loaded here alongside the plain ones.
        N_TankBody1 = (GameObject)Resources.Load("TankBody_1N");
        N_Turret1 = (GameObject)Resources.Load("Turret_1N");

        D_TankBody1 = (GameObject)Resources.Load("TankBody_1D");
        D_Turret1 = (GameObject)Resources.Load("Turret_1D");

        I_TankBody1 = (GameObject)Resources.Load("TankBody_1I");
        I_Turret1 = (GameObject)Resources.Load("Turret_1I");

        B_TankBody1 = (GameObject)Resources.Load("TankBody_1B");
        B_Turret1 = (GameObject)Resources.Load("Turret_1B");

        M_TankBody1 = (GameObject)Resources.Load("TankBody_1M");
        M_Turret1 = (GameObject)Resources.Load("Turret_1M");

        C_TankBody1 = (GameObject)Resources.Load("TankBody_1C");
        C_Turret1 = (GameObject)Resources.Load("Turret_1C");
        C_Turret1_L3 = (GameObject)Resources.Load("Turret_1C_L3");

        T_TankBody1 = (GameObject)Resources.Load("TankBody_1T");
        T_Turret1 = (GameObject)Resources.Load("Turret_1T");


        N_TankBody2 = (GameObject)Resources.Load("TankBody_2N");
        N_Turret2 = (GameObject)Resources.Load("Turret_2N");

        C_Turret2 = (GameObject)Resources.Load("Turret_2C");
        C_Turret2_L3 = (GameObject)Resources.Load("Turret_2C_L3");


        // Defaults before any button is pressed. StartCoroutine runs Player_Shell up to its first
        // yield right away, then Start continues with the lines below.
        Player1_Shell = N_Shell1;
        Player2_Shell = N_Shell2;
        StartCoroutine(Player_Shell());


        Player1_TankBody = N_TankBody1;
        Player1_Turret = N_Turret1;

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;

        // The progress UI stays hidden until START.
        loadUI.SetActive(false);
    }

    /// <summary>
    /// Restores the rotation captured in Start and puts Player1 back at (-40, 10, 0).
    /// </summary>
    private void PlayerDeadMessage()
    {
        Player1.transform.localEulerAngles = Player1_Rotation;
        Player1.transform.position = new Vector3(-40f, 10f, 0f);
    }

    /// <summary>
    /// Restores the partner's starting rotation and puts Player2 at (-8, 10, 0).
    /// </summary>
    private void PartnerDeadMessage()
    {
        Player2.transform.localEulerAngles = Player2_Rotation;
        Player2.transform.position = new Vector3(-8f, 10f, 0f);
    }

    public void OnRETURNButtonClicked()
    {
        // SendMessage runs the handler at once, so ADMOD handles DestroyMessage before the scene
        // change is requested.
        ADMOD.SendMessage("DestroyMessage");

        if(!EX_STAGE) SceneManager.LoadScene("Title");
        else SceneManager.LoadScene("Title_EX");
    }

    /// <summary>
    /// Chooses the partner's opening shell from the kinds unlocked by CLEARNo.
    /// </summary>
    IEnumerator Player_Shell()
    {
        Player1_Shell = N_Shell1;
        Player2_Shell = N_Shell2;

        // Waits one frame: the lines above ran inside Start, and the pick below runs on a later
        // frame.
        yield return null;

        // Integer Range excludes its upper bound, so the roll is 0 to 6, one value per kind. Kind
        // k needs CLEARNo of at least 5·k, or the N shell stays. With CLEARNo 12, roll 2 gives
        // I_Shell2, but roll 3 (which needs 15) keeps N_Shell2.
        int iRandNum1 = UnityEngine.Random.Range(0, 7);

        if(iRandNum1 == 0)
        {
            Player2_Shell = N_Shell2;
        }
        else if(iRandNum1 == 1)
        {
            if(CLEARNo >= 5) Player2_Shell = D_Shell2;
        }
        else if(iRandNum1 == 2)
        {
            if(CLEARNo >= 10) Player2_Shell = I_Shell2;
        }
        else if(iRandNum1 == 3)
        {
            if(CLEARNo >= 15) Player2_Shell = B_Shell2;
        }
        else if(iRandNum1 == 4)
        {
            if(CLEARNo >= 20) Player2_Shell = M_Shell2;
        }
        else if(iRandNum1 == 5)
        {
            if(CLEARNo >= 25) Player2_Shell = C_Shell2;
        }
        else if(iRandNum1 == 6)
        {
            if(CLEARNo >= 30) Player2_Shell = T_Shell2;
        }

        // Skipped for D stages named by Title, where Start hid Player2; this check does not look
        // at Title_EX.
        if(Title.getScene() != "D-1" 
        && Title.getScene() != "D-2" 
        && Title.getScene() != "D-3"
        && Title.getScene() != "D-4" 
        && Title.getScene() != "D-5") 
        {
            PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);
        }
    }

    /// <summary>
    /// Every Shell1 handler follows the same steps: move the Shell_Text marker to its own index,
    /// fire one test shell, store the prefabs in the static Player1 fields, and send the body and
    /// turret to Player1.
    /// </summary>
    public void OnN_Shell1ButtonClicked()
    {
        // Hides the marker shown before (index 0 on the first click) and shows this one.
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[0].SetActive(true);
        Shell_No = 0;

        GameObject bullet;
        // Makes a fresh clone on each click. The prefab needs a Rigidbody, or GetComponent returns
        // null and AddForce throws.
        bullet = Instantiate(N_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        // With the default force mode the force acts over one physics step, so the launch speed
        // depends on the shell's mass as well as on shotSpeed.
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = N_Shell1;
        Player1_TankBody = N_TankBody1;
        Player1_Turret = N_Turret1;
        // SendMessage calls the matching method on every script on Player1, passing the prefab as
        // its argument.
        Player1.SendMessage("BodyMessage", N_TankBody1);
        Player1.SendMessage("TurretMessage", N_Turret1);
    }

    /// <summary>
    /// Every Shell2 handler stores the partner shell, forwards it to PartnerShellPlan and sets the
    /// partner body to N. All of them except the C handler also set the turret to N_Turret2.
    /// </summary>
    public void OnN_Shell2ButtonClicked()
    {
        Player2_Shell = N_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    /// <summary>
    /// Same steps as the N handler, with marker index 1 and the D prefabs.
    /// </summary>
    public void OnD_Shell1ButtonClicked()
    {
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[1].SetActive(true);
        Shell_No = 1;

        GameObject bullet;
        bullet = Instantiate(D_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = D_Shell1;
        Player1_TankBody = D_TankBody1;
        Player1_Turret = D_Turret1;
        Player1.SendMessage("BodyMessage", D_TankBody1);
        Player1.SendMessage("TurretMessage", D_Turret1);
    }

    /// <summary>
    /// The partner keeps the N body and turret; only the shell changes.
    /// </summary>
    public void OnD_Shell2ButtonClicked()
    {
        Player2_Shell = D_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    public void OnI_Shell1ButtonClicked()
    {
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[2].SetActive(true);
        Shell_No = 2;

        GameObject bullet;
        bullet = Instantiate(I_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = I_Shell1;
        Player1_TankBody = I_TankBody1;
        Player1_Turret = I_Turret1;
        Player1.SendMessage("BodyMessage", I_TankBody1);
        Player1.SendMessage("TurretMessage", I_Turret1);
    }

    public void OnI_Shell2ButtonClicked()
    {
        Player2_Shell = I_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    /// <summary>
    /// Same steps as the N handler, with marker index 3 and the B prefabs.
    /// </summary>
    public void OnB_Shell1ButtonClicked()
    {
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[3].SetActive(true);
        Shell_No = 3;

        GameObject bullet;
        bullet = Instantiate(B_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = B_Shell1;
        Player1_TankBody = B_TankBody1;
        Player1_Turret = B_Turret1;
        Player1.SendMessage("BodyMessage", B_TankBody1);
        Player1.SendMessage("TurretMessage", B_Turret1);
    }

    public void OnB_Shell2ButtonClicked()
    {
        Player2_Shell = B_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    /// <summary>
    /// Same steps as the N handler, with marker index 4 and the M prefabs.
    /// </summary>
    public void OnM_Shell1ButtonClicked()
    {
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[4].SetActive(true);
        Shell_No = 4;

        GameObject bullet;
        bullet = Instantiate(M_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = M_Shell1;
        Player1_TankBody = M_TankBody1;
        Player1_Turret = M_Turret1;
        Player1.SendMessage("BodyMessage", M_TankBody1);
        Player1.SendMessage("TurretMessage", M_Turret1);
    }

    public void OnM_Shell2ButtonClicked()
    {
        Player2_Shell = M_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    /// <summary>
    /// Marker index 5; unlike the other Shell1 handlers, the turret depends on the level.
    /// </summary>
    public void OnC_Shell1ButtonClicked()
    {
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[5].SetActive(true);
        Shell_No = 5;

        GameObject bullet;
        bullet = Instantiate(C_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = C_Shell1;
        Player1_TankBody = C_TankBody1;
        // The stored and shown turret follow the player's level, read from the title class of the
        // stage kind as in Start.
        if((EX_STAGE ? Title_EX.getPlayer1_Level() : Title.getPlayer1_Level()) == 3) Player1_Turret = C_Turret1_L3;
        else Player1_Turret = C_Turret1;
        // Sends the turret chosen just above rather than a fixed prefab.
        Player1.SendMessage("BodyMessage", C_TankBody1);
        Player1.SendMessage("TurretMessage", Player1_Turret);
    }

    /// <summary>
    /// The only handler that gives the partner a C turret, which is the one case in which
    /// getPlayer2_Turret returns non-null.
    /// </summary>
    public void OnC_Shell2ButtonClicked()
    {
        Player2_Shell = C_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;

        // The level-3 check reads the player 1 level from the title class of the stage kind.
        if((EX_STAGE ? Title_EX.getPlayer1_Level() : Title.getPlayer1_Level()) == 3) Player2_Turret = C_Turret2_L3;
        else Player2_Turret = C_Turret2;
    }

    /// <summary>
    /// Same steps as the N handler, with marker index 6 and the T prefabs.
    /// </summary>
    public void OnT_Shell1ButtonClicked()
    {
        Shell_Text[Shell_No].SetActive(false);
        Shell_Text[6].SetActive(true);
        Shell_No = 6;

        GameObject bullet;
        bullet = Instantiate(T_Shell1, muzzle.position, muzzle.rotation) as GameObject;
        Rigidbody shotRigid;
        shotRigid = bullet.GetComponent<Rigidbody>();
        shotRigid.AddForce(muzzle.forward * shotSpeed);

        Player1_Shell = T_Shell1;
        Player1_TankBody = T_TankBody1;
        Player1_Turret = T_Turret1;
        Player1.SendMessage("BodyMessage", T_TankBody1);
        Player1.SendMessage("TurretMessage", T_Turret1);
    }

    public void OnT_Shell2ButtonClicked()
    {
        Player2_Shell = T_Shell2;
        PartnerShellPlan.SendMessage("PartnerShellMessage", Player2_Shell);

        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }


    /// <summary>
    /// The static getters return whatever Start or the last button handler stored.
    /// </summary>
    public static GameObject getPlayer1_Shell()
    {
        return Player1_Shell;
    }

    public static GameObject getPlayer1_TankBody()
    {
        return Player1_TankBody;
    }

    public static GameObject getPlayer1_Turret()
    {
        return Player1_Turret;
    }

    public static GameObject getPlayer2_Shell()
    {
        return Player2_Shell;
    }

    public static GameObject getPlayer2_TankBody()
    {
        return Player2_TankBody;
    }

    /// <summary>
    /// Returns the turret only when it is one of the two C turrets and null otherwise. For example,
    /// it returns null after Start (N_Turret2) or after any non-C Shell2 button.
    /// </summary>
    public static GameObject getPlayer2_Turret()
    {
        if(Player2_Turret == C_Turret2) return Player2_Turret;
        if(Player2_Turret == C_Turret2_L3) return Player2_Turret;

        else return null;
    }


    /// <summary>
    /// The slider must be fetched before StartCoroutine, because the coroutine's first loop step
    /// runs inside this call and writes slider.value.
    /// </summary>
    public void OnSTARTButtonClicked()
    {
        Controll.SetActive(true);
        
        // Takes the stage name from the same title class that set EX_STAGE.
        if(!EX_STAGE) Get_Scene = Title.getScene();
        else Get_Scene = Title_EX.getScene();

        ADMOD.SendMessage("DestroyMessage");

        loadUI.SetActive(true);

        slider = LSlider.GetComponent<Slider>();
 
        // The string form of StartCoroutine passes Get_Scene as the single argument.
        StartCoroutine("LoadData", Get_Scene);

    }

    /// <summary>
    /// Loads the stage in the background and holds activation until loading is done.
    /// </summary>
    IEnumerator LoadData(string Get_Scene)
    {
        async = SceneManager.LoadSceneAsync(Get_Scene);
        // With activation off, Unity stops progress at 0.9 until activation is turned back on,
        // which is why the loop waits for 0.9.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f) {
            // Dividing by 0.8 fills the bar before 0.9: progress 0.4 gives 0.5, 0.8 gives 1.0, and
            // 0.85 gives about 1.06, which the slider clamps to its maximum (1 by default).
            slider.value = async.progress / 0.8f;
            yield return null;
        }

        // Lets the loaded scene replace this one; this object and its coroutine end with it, while
        // the static selections remain.
        async.allowSceneActivation = true;
    }
}
