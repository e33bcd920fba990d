// The scenes the start builds, as the Unity player would load them from the game's scene files:
// each makes the scene's objects and wires the fields its scripts use. The tests build the same
// scenes through these methods.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The boot scene: NowLoading with its loading panel and progress slider.</summary>
    public static NowLoading Loading()
    {
        NowLoading loader = null;
        Host.Open("Loading", () =>
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            var loadUI = new GameObject("NowLoading", typeof(RectTransform));
            loadUI.transform.SetParent(canvas.transform, false);
            loadUI.SetActive(false);
            var slider = new GameObject("LSlider", typeof(RectTransform));
            slider.transform.SetParent(loadUI.transform, false);
            slider.AddComponent<Slider>();
            loader = new GameObject("Loader").AddComponent<NowLoading>();
            loader.loadUI = loadUI;
            loader.LSlider = slider;
        });
        return loader;
    }

    /// <summary>HOME: the player's demo tank with its muzzle, the buttons' labels and Home.</summary>
    public static Home Home()
    {
        Home home = null;
        Host.Build(() =>
        {
            var player = new GameObject("Player1");
            player.AddComponent<Rigidbody>();
            var muzzle = new GameObject("Muzzle");
            muzzle.transform.SetParent(player.transform, false);
            muzzle.transform.localPosition = new Vector3(0f, 1f, 2f);
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            var extra = new GameObject("EXTRA STAGE", typeof(RectTransform));
            extra.transform.SetParent(canvas.transform, false);
            var extraLock = new GameObject("Extra_Lock", typeof(RectTransform));
            extraLock.transform.SetParent(canvas.transform, false);
            var newText = new GameObject("New_Text", typeof(RectTransform));
            newText.transform.SetParent(canvas.transform, false);
            var bgm = new GameObject("BGM");
            bgm.AddComponent<AudioSource>();
            bgm.AddComponent<BGMSound>();

            home = new GameObject("Home").AddComponent<Home>();
            home.Player1 = player;
            home.muzzle = muzzle.transform;
            home.shotSpeed = 1000f;
            home.Source = home.gameObject.AddComponent<AudioSource>();
            home.Shott = Host.Asset<AudioClip>("Shott");
            home.Extra_Stage = extra.AddComponent<Button>();
            home.Extra_Lock = extraLock;
            home.New_Text = newText;
        });
        return home;
    }
}
