/*
 * Chooses the shell, tank body and turret prefabs that each of two players will use in a versus
 * match, plus a random shell for each player's computer partner, and publishes them through static
 * fields that other scripts read via the static getters. Start loads the shell set for the level
 * reported by Title, loads the body and turret prefabs, resets both players to the N set and draws
 * the partner shells. Level buttons swap the shell set, shell buttons fire a preview shot and
 * record the pick, and the START button loads the VS scene, where static fields keep their values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Plans_VS : MonoBehaviour
{
    /// <summary>
    /// Current selections, shared by every instance and read by the getters below; they start null
    /// and are first filled by Start.
    /// </summary>
    public static GameObject Player1_Shell;
    public static GameObject Player2_Shell;//プレイヤー2のシェル
    public static GameObject Partner1_Shell;
    public static GameObject Partner2_Shell;//プレイヤー2のパートナー
    public static GameObject Player1_TankBody;
    public static GameObject Player1_Turret;
    public static GameObject Player2_TankBody;
    public static GameObject Player2_Turret;
    /// <summary>
    /// Shell prefabs, where suffix 1 is player 1's variant and suffix 2 is player 2's. Start (for
    /// level 1 or 2) and the level buttons replace any Inspector assignment with prefabs loaded
    /// from Resources.
    /// </summary>
    public GameObject N_Shell1;
    public GameObject N_Shell2;
    public GameObject D_Shell1;
    public GameObject D_Shell2;
    public GameObject I_Shell1;
    public GameObject I_Shell2;
    public GameObject B_Shell1;
    public GameObject B_Shell2;
    public GameObject M_Shell1;
    public GameObject M_Shell2;
    public GameObject N_TankBody1;
    public GameObject N_Turret1;
    public GameObject D_TankBody1;
    public GameObject D_Turret1;
    public GameObject I_TankBody1;
    public GameObject I_Turret1;
    public GameObject N_TankBody2;
    public GameObject N_Turret2;
    public GameObject D_TankBody2;
    public GameObject D_Turret2;
    /// <summary>
    /// Spawn points for preview shots: muzzle for player 1's buttons and muzzle2 for player 2's.
    /// </summary>
    public Transform muzzle;
    public Transform muzzle2;
    /// <summary>
    /// Force magnitude applied to each preview shot along its muzzle's forward axis.
    /// </summary>
    public float shotSpeed;
    // The partners' draws: 0 N, 1 D, 2 I, 3 B, 4 M.
    int R;
    int R2;

    // Use this for initialization
    void Start()
    {
        // The level from Title picks the prefab set: level 1 uses the base names and level 2 the
        // _L2 names. Any other value loads neither, and the shell fields keep their Inspector
        // values.
        if(Title.getPlayer1_Level()==1)
        {

            N_Shell1 = Resources.Load("Bullet_VS") as GameObject;
            N_Shell2 = Resources.Load("Bullet_VS2") as GameObject;
            D_Shell1 = Resources.Load("PlayerShell_D") as GameObject;
            D_Shell2 = Resources.Load("PlayerShell_D2") as GameObject;
            I_Shell1 = Resources.Load("PlayerShell_I") as GameObject;
            I_Shell2 = Resources.Load("PlayerShell_I2") as GameObject;
            B_Shell1 = Resources.Load("PlayerShell_B") as GameObject;
            B_Shell2 = Resources.Load("PlayerShell_B2") as GameObject;
            M_Shell1 = Resources.Load("PlayerShell_M") as GameObject;
            M_Shell2 = Resources.Load("PlayerShell_M2") as GameObject;
        }
        if (Title.getPlayer1_Level() == 2)
        {

            N_Shell1 = Resources.Load("Bullet_VS_L2") as GameObject;
            N_Shell2 = Resources.Load("Bullet_VS2_L2") as GameObject;
            D_Shell1 = Resources.Load("PlayerShell_D_L2") as GameObject;
            D_Shell2 = Resources.Load("PlayerShell_D2_L2") as GameObject;
            I_Shell1 = Resources.Load("PlayerShell_I_L2") as GameObject;
            I_Shell2 = Resources.Load("PlayerShell_I2_L2") as GameObject;
            B_Shell1 = Resources.Load("PlayerShell_B_L2") as GameObject;
            B_Shell2 = Resources.Load("PlayerShell_B2_L2") as GameObject;
            M_Shell1 = Resources.Load("PlayerShell_M_L2") as GameObject;
            M_Shell2 = Resources.Load("PlayerShell_M2_L2") as GameObject;
        }
        // Body and turret prefabs do not depend on the level, so they are loaded unconditionally.
        N_TankBody1 = Resources.Load("TankBody_1N") as GameObject;
        N_Turret1 = Resources.Load("Turret_1N") as GameObject;
        D_TankBody1 = Resources.Load("TankBody_1D") as GameObject;
        D_Turret1 = Resources.Load("Turret_1D") as GameObject;
        I_TankBody1 = Resources.Load("TankBody_1I") as GameObject;
        I_Turret1 = Resources.Load("Turret_1I") as GameObject;
        N_TankBody2 = Resources.Load("TankBody_2N") as GameObject;
        N_Turret2 = Resources.Load("Turret_2N") as GameObject;
        D_TankBody2 = Resources.Load("TankBody_2D") as GameObject;
        D_Turret2 = Resources.Load("Turret_2D") as GameObject;
        // Both players start on the N shell, body and turret until a shell button is pressed.
        Player1_Shell = N_Shell1;
        Player2_Shell = N_Shell2;
        Player1_TankBody = N_TankBody1;
        Player1_Turret = N_Turret1;
        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
        Scene TimeStage = SceneManager.GetSceneByName("VS");
        // The computer partners' shells are drawn at random once per Start. A level button keeps
        // the draw and swaps in that level's shell.
        R = Random.Range(0, 5);
        // Random.Range with int bounds excludes the upper bound, so R is 0 to 4 and exactly one
        // branch matches.
        if (R == 0)
        {
            Partner1_Shell = N_Shell1;
        }
        else if (R==1)
        {
            Partner1_Shell = D_Shell1;
        }
        else if (R==2)
        {
            Partner1_Shell = I_Shell1;
        }
        else if (R==3)
        {
            Partner1_Shell = B_Shell1;
        }
        else if (R == 4)
        {
            Partner1_Shell = M_Shell1;
        }
        // R2 is drawn independently of R, so both partners can get the same kind.
        R2 = Random.Range(0, 5);
        if (R2 == 0)
        {
            Partner2_Shell = N_Shell2;
        }
        else if (R2 == 1)
        {
            Partner2_Shell = D_Shell2;
        }
        else if (R2 == 2)
        {
            Partner2_Shell = I_Shell2;
        }
        else if (R2 == 3)
        {
            Partner2_Shell = B_Shell2;
        }
        else if (R2 == 4)
        {
            Partner2_Shell = M_Shell2;
        }

    }

    /// <summary>
    /// Reloads level 1 prefabs and resets both players to the N shell. Any earlier pick is dropped,
    /// because it referred to the other level's prefab. The partners keep their drawn shell kind.
    /// </summary>
    public void Level1ButtonClicked()
    {
        N_Shell1 = Resources.Load("Bullet_VS") as GameObject;
        N_Shell2 = Resources.Load("Bullet_VS2") as GameObject;
        D_Shell1 = Resources.Load("PlayerShell_D") as GameObject;
        D_Shell2 = Resources.Load("PlayerShell_D2") as GameObject;
        I_Shell1 = Resources.Load("PlayerShell_I") as GameObject;
        I_Shell2 = Resources.Load("PlayerShell_I2") as GameObject;
        B_Shell1 = Resources.Load("PlayerShell_B") as GameObject;
        B_Shell2 = Resources.Load("PlayerShell_B2") as GameObject;
        M_Shell1 = Resources.Load("PlayerShell_M") as GameObject;
        M_Shell2 = Resources.Load("PlayerShell_M2") as GameObject;
        Player1_Shell = N_Shell1;
        Player2_Shell = N_Shell2;
        // R indexes this list in the same N, D, I, B, M order as Start's branches, so the kind is
        // kept while the prefab comes from the newly loaded level. For example, R = 3 picks the
        // fresh B_Shell1. Body and turret picks are left unchanged.
        Partner1_Shell = new GameObject[] { N_Shell1, D_Shell1, I_Shell1, B_Shell1, M_Shell1 }[R];
        Partner2_Shell = new GameObject[] { N_Shell2, D_Shell2, I_Shell2, B_Shell2, M_Shell2 }[R2];
    }

    /// <summary>
    /// Same steps as Level1ButtonClicked but with the _L2 prefabs, matching Start's level 2 branch,
    /// followed by the reset to N and the re-indexing of partner shells with the kept R and R2.
    /// </summary>
    public void Level2ButtonClicked()
    {
        N_Shell1 = Resources.Load("Bullet_VS_L2") as GameObject;
        N_Shell2 = Resources.Load("Bullet_VS2_L2") as GameObject;
        D_Shell1 = Resources.Load("PlayerShell_D_L2") as GameObject;
        D_Shell2 = Resources.Load("PlayerShell_D2_L2") as GameObject;
        I_Shell1 = Resources.Load("PlayerShell_I_L2") as GameObject;
        I_Shell2 = Resources.Load("PlayerShell_I2_L2") as GameObject;
        B_Shell1 = Resources.Load("PlayerShell_B_L2") as GameObject;
        B_Shell2 = Resources.Load("PlayerShell_B2_L2") as GameObject;
        M_Shell1 = Resources.Load("PlayerShell_M_L2") as GameObject;
        M_Shell2 = Resources.Load("PlayerShell_M2_L2") as GameObject;
        Player1_Shell = N_Shell1;
        Player2_Shell = N_Shell2;
        Partner1_Shell = new GameObject[] { N_Shell1, D_Shell1, I_Shell1, B_Shell1, M_Shell1 }[R];
        Partner2_Shell = new GameObject[] { N_Shell2, D_Shell2, I_Shell2, B_Shell2, M_Shell2 }[R2];
    }

    /// <summary>
    /// Each shell button fires one preview shell from muzzle and then records the pick. The prefab
    /// needs a Rigidbody for the AddForce step. AddForce uses the default force mode, so the
    /// resulting speed depends on both shotSpeed and the shell's mass.
    /// </summary>
    public void OnN_Shell1ButtonClicked()
    {
        GameObject shot = Instantiate(N_Shell1, muzzle.position, muzzle.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle.forward * shotSpeed);
        Player1_Shell = N_Shell1;
        Player1_TankBody = N_TankBody1;
        Player1_Turret = N_Turret1;
    }

    /// <summary>
    /// Player 2 buttons use muzzle2 and write only the Player2 fields.
    /// </summary>
    public void OnN_Shell2ButtonClicked()
    {
        GameObject shot = Instantiate(N_Shell2, muzzle2.position, muzzle2.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle2.forward * shotSpeed);
        Player2_Shell = N_Shell2;
        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    /// <summary>
    /// The D shell is the only pick that gives player 1 the D body and turret.
    /// </summary>
    public void OnD_Shell1ButtonClicked()
    {
        GameObject shot = Instantiate(D_Shell1, muzzle.position, muzzle.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle.forward * shotSpeed);
        Player1_Shell = D_Shell1;
        Player1_TankBody = D_TankBody1;
        Player1_Turret = D_Turret1;
    }

    public void OnD_Shell2ButtonClicked()
    {
        GameObject shot = Instantiate(D_Shell2, muzzle2.position, muzzle2.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle2.forward * shotSpeed);
        Player2_Shell = D_Shell2;
        Player2_TankBody = D_TankBody2;
        Player2_Turret = D_Turret2;
    }

    public void OnI_Shell1ButtonClicked()
    {
        GameObject shot = Instantiate(I_Shell1, muzzle.position, muzzle.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle.forward * shotSpeed);
        Player1_Shell = I_Shell1;
        Player1_TankBody = I_TankBody1;
        Player1_Turret = I_Turret1;

    }

    /// <summary>
    /// Player 2 gets the D body only from the D shell; I, B and M picks all set the N body and
    /// turret.
    /// </summary>
    public void OnI_Shell2ButtonClicked()
    {
        GameObject shot = Instantiate(I_Shell2, muzzle2.position, muzzle2.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle2.forward * shotSpeed);
        Player2_Shell = I_Shell2;
        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    public void OnB_Shell1ButtonClicked()
    {
        GameObject shot = Instantiate(B_Shell1, muzzle.position, muzzle.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle.forward * shotSpeed);
        Player1_Shell = B_Shell1;
        Player1_TankBody = I_TankBody1;
        Player1_Turret = I_Turret1;

    }

    public void OnB_Shell2ButtonClicked()
    {
        GameObject shot = Instantiate(B_Shell2, muzzle2.position, muzzle2.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle2.forward * shotSpeed);
        Player2_Shell = B_Shell2;
        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    public void OnM_Shell1ButtonClicked()
    {
        GameObject shot = Instantiate(M_Shell1, muzzle.position, muzzle.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle.forward * shotSpeed);
        Player1_Shell = M_Shell1;
        Player1_TankBody = I_TankBody1;
        Player1_Turret = I_Turret1;

    }

    public void OnM_Shell2ButtonClicked()
    {
        GameObject shot = Instantiate(M_Shell2, muzzle2.position, muzzle2.rotation);
        Rigidbody rid = shot.GetComponent<Rigidbody>();
        rid.AddForce(muzzle2.forward * shotSpeed);
        Player2_Shell = M_Shell2;
        Player2_TankBody = N_TankBody2;
        Player2_Turret = N_Turret2;
    }

    /// <summary>
    /// These getters read the static fields, so a later scene can call them without a Plans_VS
    /// reference. Each returns whatever the last Start, level button or shell button stored.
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

    /// <summary>
    /// Returns the prefab drawn in Start or re-indexed by a level button.
    /// </summary>
    public static GameObject getPartner1_Shell()
    {
        return Partner1_Shell;
    }

    public static GameObject getPlayer2_Shell()
    {
        return Player2_Shell;
    }
    public static GameObject getPlayer2_TankBody()
    {
        return Player2_TankBody;
    }

    public static GameObject getPlayer2_Turret()
    {
        return Player2_Turret;
    }

    public static GameObject getPartner2_Shell()
    {
        return Partner2_Shell;
    }
    /// <summary>
    /// Loads the VS scene by name, which requires it to be in the build settings. Selections
    /// survive the load because they live in static fields rather than on this component.
    /// </summary>
    public void OnSTARTButtonClicked()
    {
        SceneManager.LoadScene("VS");
    }
    
}
