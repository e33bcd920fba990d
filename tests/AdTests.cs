/*
 * Checks the ad scripts through Host.Ads, which records each ad call as a line of text. The banner
 * starts, loads and shows on the first frame, then hides and goes on DestroyMessage. The
 * interstitial loads at start and shows on DeadMessage. The restart and return buttons of the
 * death and pause scripts show the interstitial on part of the presses, set time running again and
 * change the scene.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The ads.
public class AdTests
{
    const string Unit = "ca-app-pub-0000000000000000/0000000000";

    [Fact]
    public void BannerShowsAtStartAndGoesOnDestroyMessage()
    {
        Host.Reset();
        GameObject ad = null;
        Host.Open("Title", () => ad = new GameObject("AdMob", typeof(AdMob)));
        Host.Frame();
        Assert.Equal(new[] { "initialize ca-app-pub-0000000000000000~0000000000", "banner " + Unit + " smart banner Top",
            "banner load " + Unit, "banner show " + Unit }, Host.Ads);

        ad.SendMessage("DestroyMessage");

        // The first four entries are the start-up calls checked above, so only what DestroyMessage
        // added is compared, and in order: hide before destroy.
        Assert.Equal(new[] { "banner hide " + Unit, "banner destroy " + Unit }, Host.Ads.Skip(4));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InterstitialLoadsAtStartAndShowsOnDeadMessage()
    {
        Host.Reset();
        GameObject ad = null;
        Host.Open("Stage_1", () => ad = new GameObject("InterstitialAd", typeof(AdMob_Interstitial)));
        Host.Frame();
        Assert.Equal(new[] { "interstitial " + Unit, "interstitial load " + Unit }, Host.Ads);

        ad.SendMessage("DeadMessage");

        Assert.Equal("interstitial show " + Unit, Host.Ads.Last());
        Assert.Empty(Host.Errors);
    }

    // RESTART and RETURN after a death or from the pause menu: the interstitial about half the
    // time (40 presses), time running again, then the scene reloaded or the stage select loaded.
    [Theory]
    [InlineData(typeof(PlayerHealth), "OnReturnStageSelectButtonClicked", "Stage_5", "Title")]
    [InlineData(typeof(PlayerHealth), "OnRestartButtonClicked", "Stage_5", "Stage_5")]
    [InlineData(typeof(PlayerHealth_EX), "OnReturnStageSelectButtonClicked", "EX-3", "Title_EX")]
    [InlineData(typeof(PlayerHealth_EX), "OnRestartButtonClicked", "EX-3", "EX-3")]
    [InlineData(typeof(Pause_EX), "OnReturnStageSelectButtonClicked", "EX-3", "Title_EX")]
    [InlineData(typeof(Pause_EX), "OnRestartButtonClicked", "EX-3", "EX-3")]
    public void ButtonsShowTheInterstitialHalfTheTimeThenLeave(Type type, string button, string from, string to)
    {
        Host.Reset();
        // A fixed seed makes the random choice behind each press repeatable. The 12 to 28 range
        // checked below is then a loose band around half of 40 presses, not a bet on one exact
        // count.
        Host.Seed(4);
        Component script = null;
        Host.Open(from, () => script = BossTests.Wire(new GameObject("Script", typeof(AudioSource)).AddComponent(type),
            "InterstitialAd", new GameObject("InterstitialAd", typeof(AdMob_Interstitial))));
        Host.Frame();
        // Time is stopped as it would be after a death or in the pause menu. Without this, the
        // later check that time runs at 1 again would prove nothing.
        Time.timeScale = 0f;

        for (int i = 0; i < 40; i++) type.GetMethod(button).Invoke(script, null);

        Assert.InRange(Host.Ads.Count(a => a == "interstitial show " + Unit), 12, 28);
        Assert.Equal(1f, Time.timeScale);
        // The script's object compares equal to null once it is destroyed, which happens when the
        // scene changes. So this waits at most 0.2 s of play for the load the last press asked
        // for.
        Assert.True(Host.RunUntil(() => script == null, 0.2f));
        Assert.Equal(to, SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }
}
