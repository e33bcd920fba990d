// The start: does the Unity player's part for the first scenes. It builds the loading scene, runs
// frames until HOME is active, builds HOME when sceneLoaded reports it, taps STAGE SELECT and runs
// on until Title is loaded, printing what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        Host.Reset();
        Home home = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("scene loaded: " + scene.name);
            if (scene.name == "HOME") home = Scenes.Home();
        };

        NowLoading loader = Scenes.Loading();
        Slider slider = loader.LSlider.GetComponent<Slider>();
        var values = new List<float>();
        Host.RunUntil(() =>
        {
            if (slider != null) values.Add(slider.value);
            return home != null;
        });
        Console.WriteLine("slider: " + string.Join(" ", values.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture))));
        if (home == null) return Fail("HOME never became active");

        Host.Frame();
        Console.WriteLine("tap: STAGE SELECT");
        home.OnStageSelectButtonClicked();
        var shell = GameObject.Find("Bullet_VS(Clone)");
        if (shell == null) return Fail("no shell was fired");
        Console.WriteLine("shell fired: " + shell.name + " at " + shell.transform.position + ", speed " + shell.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.#", CultureInfo.InvariantCulture));
        Console.WriteLine("sound played: " + string.Join(", ", Host.Sounds));

        if (!Host.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 3f)) return Fail("Title was never loaded");
        Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (var error in Host.Errors) Console.WriteLine("error: " + error);
        return Host.Errors.Count == 0 ? 0 : 1;
    }

    static int Fail(string why)
    {
        Console.WriteLine("failed: " + why);
        return 1;
    }
}
