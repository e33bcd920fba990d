/*
 * Checks the options screen against the saved record. Open builds an Option component in the
 * OPTION scene, wires its four record texts and the game's mixer, and runs one frame before
 * handing it back. The tests then compare the texts with a saved or empty record and drive the
 * music volume and the return button.
 */
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The options screen.
public class OptionTests
{
    /// <summary>OPTION: Option with its texts and the game's audio mixer.</summary>
    static Option Open()
    {
        // Assigned inside the callback given to Host.Open, so it stays null if that callback never
        // runs.
        Option option = null;
        Host.Open("OPTION", () =>
        {
            option = new GameObject("Option").AddComponent<Option>();
            option.Level_Text = new GameObject("Level").AddComponent<Text>();
            option.CLEAR_Text = new GameObject("CLEAR").AddComponent<Text>();
            option.TotalscoreText = new GameObject("Total").AddComponent<Text>();
            option.NextscoreText = new GameObject("Next").AddComponent<Text>();
            option.audioMixer = Host.Asset<AudioMixer>("Mixer");
        });
        // The tests read the texts straight after Open, so this frame is where they are expected
        // to have been filled.
        Host.Frame();
        return option;
    }

    [Fact]
    public void ShowsTheRecordSetsTheMusicAndReturns()
    {
        Host.Reset();
        StageSelectTests.Save(3, 2, 6000);

        Option option = Open();

        // With Save(3, 2, 6000) the expected texts are level 2, clear count 3, total 18000 (3 ×
        // 6000) and next target 40000.
        Assert.Equal(new[] { "2", "3", "18000", "40000" }, new[] { option.Level_Text.text, option.CLEAR_Text.text, option.TotalscoreText.text, option.NextscoreText.text });
        option.ChangeMusicVolume(-20f);
        Assert.Equal(-20f, Host.Mixer(option.audioMixer, "BGM"));
        option.OnRETURNButtonClicked();
        Host.Frame();
        Assert.Equal("HOME", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FirstLaunchShowsAZeroTotalAndTheFirstTarget()
    {
        Host.Reset();

        Option option = Open();

        // With nothing saved after Host.Reset, the screen shows level 1, no clears, a zero total
        // and 15000 as the first target.
        Assert.Equal(new[] { "1", "0", "0", "15000" }, new[] { option.Level_Text.text, option.CLEAR_Text.text, option.TotalscoreText.text, option.NextscoreText.text });
    }
}
