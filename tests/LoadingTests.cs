/*
 * Checks the boot Loading scene. The test samples NowLoading's slider every frame until the active
 * scene changes, then expects HOME, a last value of 1, no value lower than the one before it, some
 * value strictly between 0 and 1, and the loading UI hidden.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The boot loading screen.
public class LoadingTests
{
    [Fact]
    public void ShowsProgressThenSwitchesToHome()
    {
        Host.Reset();
        NowLoading loader = Scenes.Loading();
        GameObject loadUI = loader.loadUI;
        Slider slider = loader.LSlider.GetComponent<Slider>();
        Assert.True(loadUI.activeSelf);

        var values = new List<float>();
        Assert.True(Host.RunUntil(() =>
        {
            // Sampling stops as soon as the scene has switched, so the last value stored is the
            // slider in the final Loading frame.
            if (SceneManager.GetActiveScene().name != "Loading") return true;
            values.Add(slider.value);
            return false;
        }, 2f));

        Assert.Equal("HOME", SceneManager.GetActiveScene().name);
        // progress / 0.8 fills the bar by 0.8 of the load, and the bar never goes back.
        Assert.Equal(1f, values[values.Count - 1]);
        // Each sample must be at least the one before it.
        for (int i = 1; i < values.Count; i++) Assert.True(values[i] >= values[i - 1]);
        Assert.Contains(values, v => v > 0f && v < 1f);
        Assert.False(loadUI.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
