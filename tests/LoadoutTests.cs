/*
 * Tests the loadout step between stage select and a stage. Loadout builds the PLANS objects, and
 * Plan subscribes it to sceneLoaded before using StageSelectTests to open a select scene, click a
 * stage and load PLANS. The tests check which sceneries and weapon unlocks show, what Plans'
 * static getters report, the preview shots, the respawn after a fall and the START or RETURN scene
 * changes. VsLoadout builds PLANS_VS directly, with Title.Level set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The loadout screens PLANS and PLANS_VS, and the way from the stage selects to a stage.
public class LoadoutTests
{
    /// <summary>
    /// Creating an object inactive gives the hidden sceneries and planes that the scripts must
    /// reveal.
    /// </summary>
    static GameObject Go(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>PLANS: Plans on the canvas (TouchPlane reports to it), the preview tank Player_NP
    /// with its muzzle and a camera on Follow_NP, the partner with PartnerShell_Plan, the hidden
    /// sceneries, the shell labels, the weapon list on Lock_Shell, the ground plane, the loading
    /// panel, the controls and the banner.</summary>
    static Plans Loadout()
    {
        Plans plans = null;
        Host.Build(() =>
        {
            var canvas = Go("Canvas");
            plans = canvas.AddComponent<Plans>();
            plans.Player1 = Go("Player_NP");
            plans.Player1.AddComponent<Player_Body>();
            plans.muzzle = Go("Muzzle").transform;
            plans.muzzle.SetParent(plans.Player1.transform, false);
            plans.shotSpeed = 1000f;
            plans.Player2 = Go("Player2");
            plans.Player2.AddComponent<AudioSource>();
            var partner = plans.Player2.AddComponent<PartnerShell_Plan>();
            partner.muzzle = plans.Player2.transform;
            partner.shotSpeed = 500f;
            partner.timeOut = 1f;
            partner.cannon2 = Host.Asset<AudioClip>("cannon2");
            plans.PartnerShellPlan = plans.Player2;
            // Every public GameObject field ending in _Scene or _Plane gets a hidden object named
            // after the field, which is how Sceneries can report field names.
            foreach (var f in typeof(Plans).GetFields().Where(f => f.FieldType == typeof(GameObject) && (f.Name.EndsWith("_Scene") || f.Name.EndsWith("_Plane"))))
                f.SetValue(plans, Go(f.Name, false));
            plans.Shell_Text = Enumerable.Range(0, 7).Select(i => Go("Shell_Text" + i, i == 0)).ToArray();
            plans.loadUI = Go("NowLoading");
            plans.LSlider = Go("LSlider");
            plans.LSlider.AddComponent<Slider>();
            plans.ADMOD = Go("ADMOD");
            plans.ADMOD.AddComponent<AdMob>();
            plans.Controll = Go("Controll");
            var locks = Go("Weapons").AddComponent<Lock_Shell>();
            // Each Button field gets its own Button and each GameObject field a plain object, so
            // the unlock checks can read enabled and activeSelf per weapon.
            foreach (var f in typeof(Lock_Shell).GetFields())
                if (f.FieldType == typeof(Button)) f.SetValue(locks, Go(f.Name).AddComponent<Button>());
                else if (f.FieldType == typeof(GameObject)) f.SetValue(locks, Go(f.Name));
            // This offset is what the fall test checks the camera position against.
            Go("Camera").AddComponent<Follow_NP>().offset = new Vector3(0f, 5f, -10f);
            var plane = Go("Plane").AddComponent<TouchPlane>();
            plane.Canvas = canvas;
            plane.effectPrefab = Host.Asset<GameObject>("Explosion");
            plane.Source = plane.gameObject.AddComponent<AudioSource>();
            plane.bomb2 = Host.Asset<AudioClip>("bomb2");
        });
        return plans;
    }

    /// <summary>Opens the normal or extra stage select, picks a stage and goes on to PLANS.</summary>
    static Plans Plan(bool ex, string pick)
    {
        Plans plans = null;
        // The handler is attached before the load, so Loadout runs when PLANS arrives and fills
        // the local that Plan returns.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "PLANS") plans = Loadout(); };
        StageSelectTests.Click(StageSelectTests.Open(ex), pick);
        SceneManager.LoadScene("PLANS");
        Host.Frame(2);
        return plans;
    }

    /// <summary>The sceneries shown, in the order D, I, B, M, C, T.</summary>
    static IEnumerable<string> Sceneries(Plans plans)
    {
        return new[] { plans.D_Scene, plans.I_Scene, plans.B_Scene, plans.M_Scene, plans.C_Scene, plans.T_Scene }.Where(s => s.activeSelf).Select(s => s.name);
    }

    static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    static bool Active(string scene) { return SceneManager.GetActiveScene().name == scene; }

    [Fact]
    public void LoadoutShowsTheStageArmsTheTanksAndStarts()
    {
        Host.Reset();
        // The seed fixes the partner's random shell pick.
        Host.Seed(2);
        StageSelectTests.Save(12, 2, 2000);

        Plans plans = Plan(false, "OnI2ButtonClicked");
        Host.Frame();

        Assert.True(plans.I_Scene.activeSelf && plans.I_Plane.activeSelf && !plans.D_Scene.activeSelf);
        var locks = Find<Lock_Shell>("Weapons");
        Assert.True(locks.I_Shell_Button.enabled && !locks.I_Shell_Lock.activeSelf);
        Assert.True(!locks.B_Shell_Button.enabled && locks.B_Shell_Lock.activeSelf);
        Assert.Equal("Bullet_VS_L2", Plans.getPlayer1_Shell().name);
        var partner = plans.Player2.GetComponent<PartnerShell_Plan>();
        // At 12 clears the partner draws from the plain shell, D and I, all in their level-2 form.
        Assert.Contains(Plans.getPlayer2_Shell().name, new[] { "Bullet_VS_L2", "PlayerShell_D_L2", "PlayerShell_I_L2" });
        Assert.Same(Plans.getPlayer2_Shell(), partner.enemyShellPrefab);
        Host.Run(1f);
        Assert.NotNull(GameObject.Find(partner.enemyShellPrefab.name + "(Clone)"));
        Assert.Contains("cannon2", Host.Sounds);

        plans.OnI_Shell1ButtonClicked();
        var shot = GameObject.Find("PlayerShell_I_L2(Clone)");
        Assert.True(Vector3.Dot(shot.GetComponent<Rigidbody>().velocity, plans.muzzle.forward) > 0f);
        Assert.True(plans.Shell_Text[2].activeSelf && !plans.Shell_Text[0].activeSelf);
        Assert.Equal(new[] { "PlayerShell_I_L2", "TankBody_1I", "Turret_1I" }, new[] { Plans.getPlayer1_Shell(), Plans.getPlayer1_TankBody(), Plans.getPlayer1_Turret() }.Select(o => o.name));
        var preview = plans.Player1.GetComponent<Player_Body>();
        Assert.Equal(new[] { "TankBody_1I(Clone)", "Turret_1I(Clone)" }, new[] { preview.TankBody1.name, preview.Turret1.name });
        Assert.Same(plans.Player1.transform, preview.Turret1.transform.parent);
        Assert.False(preview.Turret1.GetComponent<Follow_1P>().enabled);

        plans.OnSTARTButtonClicked();
        Slider slider = plans.LSlider.GetComponent<Slider>();
        float shown = 0f;
        Assert.True(plans.loadUI.activeSelf && plans.Controll.activeSelf);
        // The slider is sampled until I-2 is active. Its last value must be 1, and the banner ad
        // must have been destroyed.
        Assert.True(Host.RunUntil(() => { if (Active("I-2")) return true; shown = slider.value; return false; }, 1f));
        Assert.Equal(1f, shown);
        Assert.Contains(Host.Ads, a => a.StartsWith("banner destroy"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(false, 1, "Bullet_VS", "PartnerShell", "Title")]
    [InlineData(false, 3, "Bullet_VS_L3", "Bullet_VS_L3", "Title")]
    [InlineData(true, 1, "Bullet_VS", "PartnerShell", "Title_EX")]
    [InlineData(true, 2, "Bullet_VS_L2", "Bullet_VS_L2", "Title_EX")]
    public void ShellsFollowTheLevelAndReturnGoesBack(bool ex, int level, string shell, string partner, string back)
    {
        Host.Reset();
        // The third value is picked by level from {0, 0, 15000, 40000}, so level 1 gets 0, level 2
        // gets 15000 and level 3 gets 40000.
        StageSelectTests.Save(1, level, new[] { 0, 0, 15000, 40000 }[level]);

        Plans plans = Plan(ex, ex ? "OnEX4ButtonClicked" : "OnM1ButtonClicked");

        // At level 1 the partner label shows PartnerShell. From level 2 up it shows the player's
        // levelled Bullet_VS.
        Assert.Equal(new[] { shell, partner }, new[] { Plans.getPlayer1_Shell().name, plans.N_Shell2.name });
        plans.OnRETURNButtonClicked();
        Host.Frame();
        // RETURN goes back to the select the stage came from, Title or Title_EX.
        Assert.True(Active(back));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("OnD1ButtonClicked", 4, 0)]
    [InlineData("OnI1ButtonClicked", 5, 1)]
    [InlineData("OnC1ButtonClicked", 29, 5)]
    [InlineData("OnT1ButtonClicked", 30, 6)]
    public void ClearsUnlockTheWeapons(string pick, int clears, int open)
    {
        Host.Reset();
        StageSelectTests.Save(clears, 1, 0);

        Plan(false, pick);

        var locks = Find<Lock_Shell>("Weapons");
        var buttons = new[] { locks.D_Shell_Button, locks.I_Shell_Button, locks.B_Shell_Button, locks.M_Shell_Button, locks.C_Shell_Button, locks.T_Shell_Button };
        var icons = new[] { locks.D_Shell_Lock, locks.I_Shell_Lock, locks.B_Shell_Lock, locks.M_Shell_Lock, locks.C_Shell_Lock, locks.T_Shell_Lock };
        // Clears of 4, 5, 29 and 30 open 0, 1, 5 and 6 weapons, in the order D, I, B, M, C, T, one
        // more every 5 clears.
        Assert.Equal(open, buttons.Count(b => b.enabled));
        // The open weapons' lock icons are hidden, every later icon is shown, and the second
        // button set opens in step.
        Assert.All(buttons.Take(open).Zip(icons), p => Assert.True(p.First.enabled && !p.Second.activeSelf));
        Assert.All(icons.Skip(open), i => Assert.True(i.activeSelf));
        var buttons2 = new[] { locks.D_Shell2_Button, locks.I_Shell2_Button, locks.B_Shell2_Button, locks.M_Shell2_Button, locks.C_Shell2_Button, locks.T_Shell2_Button };
        Assert.Equal(open, buttons2.Count(b => b.enabled));
        // On the D stages the partner stays out: its shells are hidden.
        Assert.Equal(pick != "OnD1ButtonClicked", locks.N_Shell2.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(12, 3)]
    [InlineData(30, 7)]
    public void PartnerDrawsOnlyUnlockedShells(int clears, int families)
    {
        var drawn = new HashSet<string>();
        // Forty seeds sample the partner's pick. 12 clears give 3 distinct shells and 30 give 7:
        // the plain shell plus one per open weapon.
        for (int seed = 0; seed < 40; seed++)
        {
            Host.Reset();
            Host.Seed(seed);
            StageSelectTests.Save(clears, 1, 0);
            Plan(false, "OnM1ButtonClicked");
            Host.Frame();
            drawn.Add(Plans.getPlayer2_Shell().name);
        }

        Assert.Equal(families, drawn.Count);
    }

    [Theory]
    [InlineData("Player", -40f)]
    [InlineData("Enemy", -8f)]
    public void TanksThatFallOnThePlaneComeBack(string tag, float x)
    {
        Host.Reset();
        Plans plans = Plan(false, "OnI1ButtonClicked");
        // A fallen player respawns at (-40, 10, 0), and the partner tagged "Enemy" at (-8, 10, 0).
        GameObject tank = tag == "Player" ? plans.Player1 : plans.Player2;
        tank.tag = tag;
        tank.transform.position = new Vector3(3f, -50f, 7f);

        Host.Collide(GameObject.Find("Plane"), tank);

        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Contains("bomb2", Host.Sounds);
        Assert.True(Host.RunUntil(() => tank.transform.position == new Vector3(x, 10f, 0f), 1.1f));
        Host.Frame();
        var camera = Find<Follow_NP>("Camera");
        // One frame after the respawn, the camera sits at Player1's local position plus its
        // offset.
        Assert.Equal(plans.Player1.transform.localPosition + camera.offset, camera.transform.localPosition);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Extra stages 7 to 12 each show exactly two sceneries, listed in D, I, B, M, C, T order.
    /// </summary>
    [Theory]
    [InlineData(7, "D_Scene", "M_Scene")]
    [InlineData(8, "D_Scene", "I_Scene")]
    [InlineData(9, "I_Scene", "C_Scene")]
    [InlineData(10, "B_Scene", "C_Scene")]
    [InlineData(11, "B_Scene", "T_Scene")]
    [InlineData(12, "M_Scene", "T_Scene")]
    public void LateExtraStagesShowTheirTwoSceneriesAndStart(int ex, string one, string two)
    {
        Host.Reset();

        Plans plans = Plan(true, "OnEX" + ex + "ButtonClicked");

        Assert.Equal(new[] { one, two }, Sceneries(plans));
        plans.OnSTARTButtonClicked();
        Assert.True(Host.RunUntil(() => Active("EX-" + ex), 1f));
    }

    [Theory]
    [InlineData(true, "OnEX2ButtonClicked", false, "OnT1ButtonClicked", "T-1", "T_Scene")]
    [InlineData(false, "OnT1ButtonClicked", true, "OnEX2ButtonClicked", "EX-2", "I_Scene")]
    public void NormalAndExtraStagesPickedInOneRun(bool firstEx, string firstPick, bool ex, string pick, string stage, string scenery)
    {
        Host.Reset();
        StageSelectTests.Save(30, 1, 0);
        // The first visit picks a stage on one select and returns, so the second pick, on the
        // other select, must replace it.
        dynamic title = StageSelectTests.Open(firstEx);
        StageSelectTests.Click(title, firstPick);
        title.OnRETURNButtonClicked();
        Host.Frame();

        Plans plans = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Each load of Title or Title_EX replaces title with what StageSelectTests.Select
            // returns, and PLANS gets Loadout.
            if (scene.name.StartsWith("Title")) title = StageSelectTests.Select(ex);
            if (scene.name == "PLANS") plans = Loadout();
        };
        SceneManager.LoadScene(ex ? "Title_EX" : "Title");
        Host.Frame(2);
        StageSelectTests.Click(title, pick);
        title.OnNEXTButtonClicked();
        // PLANS must arrive within 3.1 s of NEXT.
        Assert.True(Host.RunUntil(() => plans != null, 3.1f));
        Host.Frame();

        // Only the second pick's scenery shows, and START must lead to that stage.
        Assert.Equal(new[] { scenery }, Sceneries(plans));
        plans.OnSTARTButtonClicked();
        Assert.True(Host.RunUntil(() => Active(stage), 1f));
        Assert.Empty(Host.Errors);
    }

    /// <summary>PLANS_VS: Plans_VS with both players' muzzles.</summary>
    static Plans_VS VsLoadout()
    {
        Plans_VS plans = null;
        Host.Open("PLANS_VS", () =>
        {
            plans = Go("Plans_VS").AddComponent<Plans_VS>();
            plans.muzzle = Go("Muzzle").transform;
            plans.muzzle2 = Go("Muzzle2").transform;
            plans.muzzle2.position = new Vector3(0f, 1f, 20f);
            // The second muzzle stands 20 units down +Z and is turned 180°, so it faces back
            // toward the first.
            plans.muzzle2.rotation = Quaternion.Euler(0f, 180f, 0f);
            plans.shotSpeed = 1000f;
        });
        Host.Frame();
        return plans;
    }

    [Fact]
    public void VsLoadoutArmsBothPlayersAndStarts()
    {
        Host.Reset();
        Host.Seed(1);
        Title.Level = 2; // what the stage select read

        Plans_VS plans = VsLoadout();

        Assert.Equal("Bullet_VS_L2", Plans_VS.getPlayer1_Shell().name);
        Assert.NotNull(Plans_VS.getPartner1_Shell());
        Assert.NotNull(Plans_VS.getPartner2_Shell());
        // Level 1 drops both partners' shells from the _L2 versions to plain ones.
        plans.Level1ButtonClicked();
        Assert.DoesNotContain("_L2", Plans_VS.getPartner1_Shell().name + Plans_VS.getPartner2_Shell().name);
        plans.OnD_Shell1ButtonClicked();
        plans.OnM_Shell2ButtonClicked();
        var shot = GameObject.Find("PlayerShell_M2(Clone)");
        Assert.Equal(plans.muzzle2.position, shot.transform.position);
        Assert.True(Vector3.Dot(shot.GetComponent<Rigidbody>().velocity, plans.muzzle2.forward) > 0f);
        Assert.NotNull(GameObject.Find("PlayerShell_D(Clone)"));
        var picks = new[] { Plans_VS.getPlayer1_Shell(), Plans_VS.getPlayer1_TankBody(), Plans_VS.getPlayer1_Turret(), Plans_VS.getPlayer2_Shell(), Plans_VS.getPlayer2_TankBody(), Plans_VS.getPlayer2_Turret() };
        // Player 2 only picked a shell, so its body and turret stay at 2N.
        Assert.Equal(new[] { "PlayerShell_D", "TankBody_1D", "Turret_1D", "PlayerShell_M2", "TankBody_2N", "Turret_2N" }, picks.Select(o => o.name));
        plans.OnSTARTButtonClicked();
        Host.Frame();
        Assert.True(Active("VS"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void VsPartnersDrawEveryShellFamily()
    {
        // Ordinal sorted sets make the comparison order match the arrays listed below.
        var one = new SortedSet<string>(StringComparer.Ordinal);
        var two = new SortedSet<string>(StringComparer.Ordinal);
        for (int seed = 0; seed < 30; seed++)
        {
            Host.Reset();
            Host.Seed(seed);
            Title.Level = 1;
            VsLoadout();
            one.Add(Plans_VS.getPartner1_Shell().name);
            two.Add(Plans_VS.getPartner2_Shell().name);
        }

        // Over 30 seeds, partner 1 draws all five base shells and partner 2 all five of its "2"
        // versions.
        Assert.Equal(new[] { "Bullet_VS", "PlayerShell_B", "PlayerShell_D", "PlayerShell_I", "PlayerShell_M" }, one);
        Assert.Equal(new[] { "Bullet_VS2", "PlayerShell_B2", "PlayerShell_D2", "PlayerShell_I2", "PlayerShell_M2" }, two);
    }
}
