/*
 * Tests the HOME scene's buttons. Open stores the clear count under "CLEARNo" in PlayerPrefs, or
 * leaves it unset, then builds the scene through Scenes.Home and runs one frame. Each test then
 * calls a Home method and checks the shell fired, the sounds, the next scene or the saved data.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// HOME.
public class HomeTests
{
    static Home Open(int? clears)
    {
        Host.Reset();
        // Null leaves "CLEARNo" unset, the case that must fire the plain Bullet_VS.
        if (clears.HasValue) PlayerPrefs.SetInt("CLEARNo", clears.Value);
        Home home = null;
        Host.Open("HOME", () => home = Scenes.Home());
        Host.Frame();
        return home;
    }

    /// <summary>
    /// The shell steps up every 5 clears, from D at 5 to T at 30. Since 31 still gives T, counts
    /// past 30 stay on the top shell.
    /// </summary>
    [Theory]
    [InlineData(null, "Bullet_VS")]
    [InlineData(5, "PlayerShell_D")]
    [InlineData(10, "PlayerShell_I")]
    [InlineData(15, "PlayerShell_B")]
    [InlineData(20, "PlayerShell_M")]
    [InlineData(25, "PlayerShell_C")]
    [InlineData(30, "PlayerShell_T")]
    [InlineData(31, "PlayerShell_T")]
    public void StageSelectFiresTheShellOfTheClearCount(int? clears, string shell)
    {
        Home home = Open(clears);

        home.OnStageSelectButtonClicked();

        Assert.NotNull(GameObject.Find(shell + "(Clone)"));
    }

    [Fact]
    public void StageSelectShootsRecoilsAndLoadsTitleLater()
    {
        Home home = Open(3);
        float clicked = Time.time;

        home.OnStageSelectButtonClicked();

        var shell = GameObject.Find("Bullet_VS(Clone)");
        Assert.Equal(home.muzzle.position, shell.transform.position);
        Assert.True(Vector3.Dot(shell.GetComponent<Rigidbody>().velocity, home.muzzle.forward) > 0f);
        Assert.Equal(new[] { "Shott" }, Host.Sounds);
        Assert.True(Vector3.Dot(home.Player1.GetComponent<Rigidbody>().velocity, home.Player1.transform.forward) < 0f);
        // Title loads 1.5 s after the click. The scene is still HOME at 1.4 s, Title must arrive
        // within 0.2 s more, and the measured gap must lie between 1.5 and 1.54 s.
        Host.Run(1.4f);
        Assert.Equal("HOME", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 0.2f));
        Assert.InRange(Time.time - clicked, 1.5f, 1.54f);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("OnEXTRASTAGEButtonClicked", "Title_EX")]
    [InlineData("OnVSButtonClicked", "VS")]
    [InlineData("OnOptionButtonClicked", "OPTION")]
    public void ButtonsLoadTheirScenes(string button, string scene)
    {
        Home home = Open(30);

        // Button names come from InlineData, so the method is looked up and invoked by reflection.
        typeof(Home).GetMethod(button).Invoke(home, null);

        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == scene, 2f));
    }

    [Theory]
    [InlineData(29, false)]
    [InlineData(30, true)]
    public void ThirtyClearsOpenTheExtraStage(int clears, bool open)
    {
        Home home = Open(clears);

        // 29 clears keep the extra stage locked and 30 open it.
        Assert.Equal(open, home.Extra_Stage.enabled);
        Assert.Equal(!open, home.Extra_Lock.activeSelf);
    }

    [Fact]
    public void ResetErasesTheSavedData()
    {
        Home home = Open(12);
        PlayerPrefs.SetInt("highScore1", 5000);

        home.OnResetButtonClicked();

        Assert.False(PlayerPrefs.HasKey("CLEARNo"));
        Assert.False(PlayerPrefs.HasKey("highScore1"));
    }

    [Fact]
    public void TitleMusicOutlivesScenesUntilPlans()
    {
        // BGM_TitlePlan survives loading Title and is still there one frame into PLANS, but must
        // be gone 0.2 s later.
        Home home = Open(0);
        GameObject music = BGMSound.BGM_TitlePlan;
        Assert.NotNull(music);

        SceneManager.LoadScene("Title");
        Host.Run(1f);
        Assert.True(music != null);

        SceneManager.LoadScene("PLANS");
        Host.Frame();
        Assert.True(music != null);
        Host.Run(0.2f);
        Assert.True(music == null);
    }
}
