/*
 * Checks the extra stages' pause and clear menu. Stage opens the EX scene for a stage number and
 * builds a Pause_EX with its sprites and interstitial. It also builds a PlayerHealth_EX that
 * shares the restart and return buttons. The tests press pause, resume, next and return, send the
 * clear message and collide the player with DEAD. They read the time scale, button states, the
 * grayscale camera and the recorded ad calls. A last test reloads a scene through
 * SceneMenuController.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The pause and clear menu of the extra stages.
public class PauseTests
{
    /// <summary>An extra stage: PAUSE_EX with its buttons, pause image and interstitial, and the
    /// player's PlayerHealth_EX sharing those buttons, with its camera.</summary>
    internal static Pause_EX Stage(int stageNo, out PlayerHealth_EX player)
    {
        Pause_EX pause = null;
        PlayerHealth_EX health = null;
        // Stage numbers above 30 map to scene names, so 33 opens EX-3 and 42 opens EX-12.
        Host.Open("EX-" + (stageNo - 30), () =>
        {
            var ad = new GameObject("InterstitialAd", typeof(AdMob_Interstitial));
            // Wire takes name and value pairs. The buttons it leaves on pause are read just below,
            // so the player can be wired with the same objects.
            pause = BossTests.Wire(new GameObject("PAUSE_EX", typeof(AudioSource)).AddComponent<Pause_EX>(), "StageNo", stageNo,
                "InterstitialAd", ad, "pause", new GameObject("pause", typeof(RectTransform), typeof(Image)),
                "sprite_stop", Host.Asset<Sprite>("stop"), "sprite_play", Host.Asset<Sprite>("play"));
            var go = new GameObject("Player_EX", typeof(Rigidbody), typeof(AudioSource));
            var camera = new GameObject("Main Camera", typeof(Grayscale));
            camera.AddComponent<ChaseCamera_N_Stage>().target = go;
            // Giving the player pause.ReStart_Button and ReturnStageSelect_Button means a death
            // and the pause menu show the very same buttons.
            health = BossTests.Wire(go.AddComponent<PlayerHealth_EX>(), "life", 3, "M_Camera", camera, "InterstitialAd", ad,
                "ReStart_Button", pause.ReStart_Button, "ReturnStageSelect_Button", pause.ReturnStageSelect_Button);
        });
        Host.Frame();
        player = health;
        return pause;
    }

    static bool Menu(Pause_EX pause)
    {
        return pause.Resume_Button.activeSelf && pause.ReturnStageSelect_Button.activeSelf && pause.ReStart_Button.activeSelf;
    }

    [Fact]
    public void PauseFreezesScaledTimeAndResumeFreesIt()
    {
        Host.Reset();
        Pause_EX pause = Stage(33, out PlayerHealth_EX player);
        // Opening the stage plays nothing but BGM.
        Assert.Equal(new[] { "BGM" }, Host.Sounds);
        Image image = pause.pause.GetComponent<Image>();
        Transform tank = player.transform;
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);

        // The first click pauses: time scale 0, all three menu buttons shown and the pause image
        // switched to the play sprite.
        pause.OnPauseButtonClicked();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Menu(pause));
        Assert.Equal("play", image.sprite.name);
        float time = Time.time;
        Vector3 at = tank.position;
        // A second of frames at scale 0 moves neither Time.time nor the tank's rigidbody.
        Host.Run(1f);
        Assert.Equal(time, Time.time);
        Assert.Equal(at, tank.position);

        pause.OnPauseButtonClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.Resume_Button.activeSelf || pause.ReturnStageSelect_Button.activeSelf || pause.ReStart_Button.activeSelf);
        Assert.Equal("stop", image.sprite.name);
        Host.Run(1f);
        // At velocity 10 for 1 s, the resumed tank must have moved more than 9 along z.
        Assert.True(tank.position.z > at.z + 9f);

        pause.OnPauseButtonClicked();
        // Resume from a paused state returns to scale 1, just as a second pause click does.
        pause.OnResumeButtonClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.Resume_Button.activeSelf || pause.ReStart_Button.activeSelf);

        // A death before the clear ends the run with the same menu's buttons.
        Host.Collide(player.gameObject, new GameObject("DEAD") { tag = "DEAD" });
        // The death turns on the grayscale effect at once; three seconds later the dead label and
        // the shared buttons show and time stops.
        Assert.True(player.M_Camera.GetComponent<Grayscale>().enabled);
        Host.Run(3f);
        Assert.True(player.DeadLabel.activeSelf && pause.ReStart_Button.activeSelf && pause.ReturnStageSelect_Button.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    // After the clear: a death shows no game over, time freezes (later on a boss stage, every sixth),
    // the banner shows with NEXT (not on a boss stage) and RETURN (not on the last, 42), and each
    // leads on: NEXT to the next EX scene, RETURN from a boss stage always with the interstitial.
    [Theory]
    [InlineData(31, 1f, true, true)]
    [InlineData(36, 2f, false, true)]
    [InlineData(42, 2f, false, false)]
    public void ClearFreezesThenOffersTheWayOnUnderABanner(int stage, float wait, bool next, bool back)
    {
        Host.Reset();
        Pause_EX pause = Stage(stage, out PlayerHealth_EX player);
        const string unit = "ca-app-pub-0000000000000000/0000000000";

        // NEXTMessage marks the stage cleared. The DEAD collision after it must neither grey the
        // camera nor show the dead label.
        pause.SendMessage("NEXTMessage");
        Host.Collide(player.gameObject, new GameObject("DEAD") { tag = "DEAD" });
        // Time stays at scale 1 until just before wait (1 s on stage 31, 2 s on 36 and 42) and is
        // 0 one frame later.
        Host.Run(wait - 0.02f);
        Assert.Equal(1f, Time.timeScale);
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(player.M_Camera.GetComponent<Grayscale>().enabled || player.DeadLabel.activeSelf);
        Assert.Equal(next, pause.Next_Button.activeSelf);
        Assert.Equal(back, pause.ReturnStageSelect_Button.activeSelf);
        Assert.Equal("banner show " + unit, Host.Ads.Last());

        if (next)
        {
            pause.OnNextButtonClicked();
            Assert.Contains("banner destroy " + unit, Host.Ads);
            // Next from stage 31 must load EX-2 (stage − 29) within 1.1 s.
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "EX-" + (stage - 29), 1.1f));
        }
        else if (back)
        {
            pause.OnReturnStageSelectButtonClicked();
            // Return from a boss stage hides and destroys the banner and then shows the
            // interstitial, in that order, as the last three ad calls.
            Assert.Equal(new[] { "banner hide " + unit, "banner destroy " + unit, "interstitial show " + unit }, Host.Ads.Skip(Host.Ads.Count - 3));
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Title_EX", 0.1f));
        }
        // Either button restores time scale 1. On stage 42 neither is shown, so time stays frozen.
        Assert.Equal(next || back ? 1f : 0f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SceneMenuResetReloadsTheScene()
    {
        Host.Reset();
        SceneMenuController menu = null;
        // Title is opened first so that EX-4 is the active scene being reset. The load counter is
        // attached after both opens, so it counts only the reset.
        Host.Open("Title", () => { });
        Host.Open("EX-4", () => menu = new GameObject("Menu").AddComponent<SceneMenuController>());
        int loads = 0;
        SceneManager.sceneLoaded += (scene, mode) => loads++;

        menu.ResetScene();
        Host.Frame();

        Assert.Equal(1, loads);
        Assert.Equal("EX-4", SceneManager.GetActiveScene().name);
        // The reload destroys the old scene's objects, so the menu reference compares equal to
        // null.
        Assert.True(menu == null);
    }
}
