/*
 * Tests the countdown timers of the timed stages and the delayed TimerEffect. Clock makes a timer
 * of the given type and passes its settings to BossTests.Wire as name and value pairs: a minute
 * and seconds start, the player, a BOSS_T with a rigidbody, and light levels 0.1 to 0.5 for
 * Bright1 to Bright5. The tests run simulated seconds and watch the label text and colour, the
 * light intensity, the objects switched on and the scene loaded at the end.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The timer stages.
public class TimerTests
{
    /// <summary>A stage's timer: its label, minute:seconds as set in the inspector, the light's
    /// levels 0.1, 0.2, ... and a plain object for each thing it switches on (BOSS_T with a
    /// rigidbody).</summary>
    internal static MonoBehaviour Clock(Type type, int minute, float seconds, GameObject player)
    {
        var timer = (MonoBehaviour)new GameObject("Timer", typeof(RectTransform), typeof(Text), typeof(AudioSource)).AddComponent(type);
        return BossTests.Wire(timer, "minute", minute, "seconds", seconds, "Player", player, "BOSS_T", new GameObject("BOSS_T", typeof(Rigidbody)),
            "Bright1", 0.1f, "Bright2", 0.2f, "Bright3", 0.3f, "Bright4", 0.4f, "Bright5", 0.5f);
    }

    [Theory]
    [InlineData(typeof(Timer))]
    [InlineData(typeof(Timer_Light))]
    [InlineData(typeof(Timer_Light_nightfall))]
    public void CountsDownAndTheTimeOutEndsTheRun(Type type)
    {
        Host.Reset();
        PlayerHealth player = DeathTests.Stage(3, tank: false);
        MonoBehaviour timer = null;
        Host.Build(() => timer = Clock(type, 1, 5.5f, player.gameObject));
        Text label = timer.GetComponent<Text>();
        // Only timer types with a D_Light field have a light. For the others, GetField returns
        // null, the ?. chain leaves light null, and the intensity checks are skipped.
        Light light = ((GameObject)type.GetField("D_Light")?.GetValue(timer))?.GetComponent<Light>();

        Host.Frame();
        // A start of 1 minute and 5.5 seconds shows as 01:05, with the fraction of a second
        // dropped from the display.
        Assert.Equal("01:05", label.text);
        Assert.Equal(Color.white, label.color);
        // An intensity of 0.3 at start and 0.4 at the end match Bright3 and Bright4 as set in
        // Clock.
        if (light != null) Assert.Equal(0.3f, light.intensity);
        Assert.True(Host.RunUntil(() => label.text == "00:59", 6.1f));
        // By 00:59 only the plain Timer has turned its label red.
        Assert.Equal(type == typeof(Timer) ? Color.red : Color.white, label.color);

        // The time-out shows as the player's camera Grayscale turning on, with the label at 00:00.
        // Errors are checked here. Three seconds later, the dead label must show and timeScale
        // must be 0.
        Assert.True(Host.RunUntil(() => player.M_Camera.GetComponent<Grayscale>().enabled, 60f));
        Assert.Equal("00:00", label.text);
        if (light != null) Assert.Equal(0.4f, light.intensity);
        Assert.Empty(Host.Errors);
        Host.Run(3f);
        Assert.True(player.DeadLabel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TownBringsTrainsThenTheBossAndHelicoptersAndEndsAtTitle()
    {
        Host.Reset();
        Timer_TOWN timer = null;
        Host.Open("TOWN", () =>
        {
            timer = (Timer_TOWN)Clock(typeof(Timer_TOWN), 4, 31f, null);
            // BOSS_T starts frozen so the test can see the timer release it.
            timer.BOSS_T.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        });
        Host.Frame();
        Assert.False(timer.Train.activeSelf || timer.Heri1.activeSelf);

        // A start of 4:31 is 271 s. About a second in, with 270 s left, Train2 is on and the Bell
        // has played once.
        Assert.True(Host.RunUntil(() => timer.Train2.activeSelf, 1.1f));
        Assert.InRange(timer.totalTime, 269.98f, 270f);
        Assert.Equal(new[] { "Bell" }, Host.Sounds);
        Assert.Equal(RigidbodyConstraints.FreezeAll, timer.BOSS_T.GetComponent<Rigidbody>().constraints);

        // At 240 s left, Heri2 is on and the boss's constraints are cleared to None.
        Assert.True(Host.RunUntil(() => timer.Heri2.activeSelf, 30.1f));
        Assert.InRange(timer.totalTime, 239.98f, 240f);
        Assert.Equal(RigidbodyConstraints.None, timer.BOSS_T.GetComponent<Rigidbody>().constraints);
        Assert.Equal(new[] { "Bell" }, Host.Sounds);

        Light light = timer.D_Light.GetComponent<Light>();
        // At 30 s left the light reaches Bright5 (0.5). The Title scene follows within another
        // 30.1 s.
        Assert.True(Host.RunUntil(() => light.intensity == 0.5f, 210.1f));
        Assert.InRange(timer.totalTime, 29.98f, 30f);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 30.1f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EndingShowsTheBossesThenTheExtraStageAndGoesHome()
    {
        Host.Reset();
        Timer_T6 timer = null;
        Host.Open("T6", () => timer = (Timer_T6)Clock(typeof(Timer_T6), 0, 14f, null));
        Light light = timer.D_Light.GetComponent<Light>();
        Host.Frame();
        Assert.False(timer.BOSS_1.activeSelf || timer.Partner.activeSelf || timer.ExtraStage.activeSelf);
        // The light starts at 1 before the ending changes it.
        Assert.Equal(1f, light.intensity);

        // The ending steps through light 0.1, then BOSS_2 with the partner, then ExtraStage at
        // 0.3. It finishes by loading HOME between 9 and 9.04 s of scene time.
        Assert.True(Host.RunUntil(() => light.intensity == 0.1f, 1.1f));
        Assert.True(Host.RunUntil(() => timer.BOSS_2.activeSelf, 3.1f));
        Assert.True(timer.Partner.activeSelf);
        Assert.False(timer.ExtraStage.activeSelf);
        Assert.True(Host.RunUntil(() => timer.ExtraStage.activeSelf, 2.1f));
        Assert.Equal(0.3f, light.intensity);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "HOME", 3.1f));
        Assert.InRange(Time.time, 9f, 9.04f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimerEffectGoesOffAfterItsDelayAndCleansUp()
    {
        Host.Reset();
        TimerEffect effect = null;
        Host.Build(() =>
        {
            effect = BossTests.Wire(new GameObject("TimerEffect", typeof(AudioSource)).AddComponent<TimerEffect>(),
                "StartTime", 2, "EffectTime", 1f, "effectPrefab", Host.Asset<GameObject>("Fire"));
            effect.transform.position = new Vector3(3f, 0f, 4f);
        });
        // Nothing exists at 1.98 s. The Fire clone appears within the next 0.1 s, at the effect's
        // position (3,0,4), together with E_Sound.
        Host.Run(1.98f);
        Assert.Null(GameObject.Find("Fire(Clone)"));
        Assert.True(Host.RunUntil(() => GameObject.Find("Fire(Clone)") != null, 0.1f));
        GameObject fire = GameObject.Find("Fire(Clone)");
        Assert.Equal(new Vector3(3f, 0f, 4f), fire.transform.position);
        Assert.Equal(new[] { "E_Sound" }, Host.Sounds);

        // One second later both the Fire clone and the TimerEffect are destroyed, so == null holds
        // for both.
        Host.Run(1f);
        Assert.True(fire == null && effect == null);
        Assert.Empty(Host.Errors);
    }
}
