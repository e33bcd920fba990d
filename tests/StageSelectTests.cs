/*
 * Drives the Title (30 stages) and Title_EX (12 stages) select screens, built by hand, with saved
 * progress written to PlayerPrefs by Save. Select wires the title script on a canvas, the score
 * panel, stage buttons and locks, previews, effects and the banner object. Open loads the named
 * scene with Select as its builder and steps one frame. Tests then press buttons by calling the
 * handler methods, directly or by name through Click, and check the level, the score texts, the
 * list scroll, unlocked stages, the effects shown and the scene finally loaded. dynamic lets one
 * builder serve both screen types, whose members share names.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stage select screens, Title and Title_EX.
public class StageSelectTests
{
    /// <summary>Saved data: the clear count, the level of the last visit and the same high score
    /// for each cleared stage; the stage after the last cleared one has a high score that must not
    /// count.</summary>
    internal static void Save(int clears, int level, int each)
    {
        PlayerPrefs.SetInt("CLEARNo", clears);
        PlayerPrefs.SetInt("Level", level);
        // The loop runs to clears + 1. For clears = 12, highScore1 to highScore12 get each and
        // highScore13 gets 99999, which the totals asserted later leave out.
        for (int i = 1; i <= clears + 1; i++) PlayerPrefs.SetInt("highScore" + i, i > clears ? 99999 : each);
    }

    /// <summary>The star sprite of level n (the art is blank, so each star prefab gets one).</summary>
    internal static Sprite Star(int n)
    {
        var image = ((GameObject)Resources.Load("Star" + n)).GetComponent<Image>();
        // A Host sprite is assigned only when the prefab's Image has none. Later calls therefore
        // return the sprite already set, and assertions can compare sprites directly.
        return image.sprite ?? (image.sprite = Host.Asset<Sprite>("Star" + n));
    }

    static GameObject Go(string name, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        return go;
    }

    static Text Label(string name) { return Go(name).AddComponent<Text>(); }

    /// <summary>Title (30 stages) or Title_EX (12): the title script on the canvas that gets the
    /// level-up, the score panel, the stage list with its buttons and locks, the previews, the
    /// effects (the bomber with BomberEffect_Title) and the banner.</summary>
    internal static dynamic Select(bool ex)
    {
        dynamic title = null;
        // The stage count sets how many buttons, locks and previews are made.
        int stages = ex ? 12 : 30;
        Host.Build(() =>
        {
            var canvas = Go("Canvas");
            canvas.AddComponent<Canvas>();
            // The cast to dynamic lets both title types share one variable, so every member
            // assignment below works for either.
            title = ex ? (dynamic)canvas.AddComponent<Title_EX>() : canvas.AddComponent<Title>();
            var score = Go("Score");
            score.AddComponent<AudioSource>();
            var panel = score.AddComponent<Score_Stage>();
            panel.Level = 1;
            panel.TotalscoreText = Label("Total");
            panel.highScoreText = Label("High");
            panel.NextscoreText = Label("Next");
            panel.TotalScoreLabel = Go("TotalScoreLabel");
            panel.HighScoreLabel = Go("HighScoreLabel");
            panel.NextScoreLabel = Go("NextScoreLabel");
            panel.pon = Host.Asset<AudioClip>("pon");
            panel.Panel_L2 = Go("Panel_L2");
            panel.Panel_L3 = Go("Panel_L3");
            panel.Canvas = canvas;
            title.Score = score;
            title.Source = canvas.AddComponent<AudioSource>();
            title.ScrollArea = Go("ScrollArea");
            // Stage i (counted from 1) gets the button Stage i, the lock Lock i and the preview
            // Image i. Only Image1 starts active.
            var buttons = Enumerable.Range(1, stages).Select(i => Go("Stage" + i).AddComponent<Button>()).ToArray();
            var locks = Enumerable.Range(1, stages).Select(i => Go("Lock" + i)).ToArray();
            title.Stage_Image = Enumerable.Range(0, stages).Select(i => Go("Image" + (i + 1), i == 0)).ToArray();
            if (ex)
            {
                var list = ((GameObject)title.ScrollArea).AddComponent<Lock_Stage_EX>();
                list.Stage_Button = buttons;
                list.Stage_Lock = locks;
            }
            else
            {
                var list = ((GameObject)title.ScrollArea).AddComponent<Lock_Stage>();
                list.Stage_Button = buttons;
                list.Stage_Lock = locks;
            }
            foreach (string effect in new[] { "EF_Storm", "EF_Snow", "EF_Bomber", "EF_Cloud", "EF_Fire", "EF_Bill" })
                ((object)title).GetType().GetField(effect).SetValue(title, Go(effect));
            var bomber = ((GameObject)title.EF_Bomber).AddComponent<BomberEffect_Title>();
            bomber.gameObject.AddComponent<AudioSource>();
            bomber.effectPrefab = Host.Asset<GameObject>("Explosion");
            bomber.bomber = Host.Asset<AudioClip>("bomber");
            // The tests wait up to 0.6 s after NEXT for this bomber effect's Explosion clone and
            // its bomber sound.
            bomber.bombertime = 0.5f;
            title.ADMOD = Go("ADMOD");
            ((GameObject)title.ADMOD).AddComponent<AdMob>();
            title.Star = Go("Star");
            ((GameObject)title.Star).AddComponent<Image>();
            // All four star prefabs get sprites before the title's start-up code runs.
            for (int n = 1; n <= 4; n++) Star(n);
        });
        return title;
    }

    internal static dynamic Open(bool ex)
    {
        dynamic title = null;
        // Select runs as the scene's builder, so its objects belong to the newly opened scene. One
        // frame is then stepped before the title is returned.
        Host.Open(ex ? "Title_EX" : "Title", () => title = Select(ex));
        Host.Frame();
        return title;
    }

    /// <summary>
    /// Calls a public parameterless handler found by name through reflection. For an unknown name
    /// GetMethod returns null, and the Invoke call then throws.
    /// </summary>
    internal static void Click(object target, string button) { target.GetType().GetMethod(button).Invoke(target, null); }

    static bool Active(string scene) { return SceneManager.GetActiveScene().name == scene; }

    const string Banner = "ca-app-pub-0000000000000000/0000000000";

    [Fact]
    public void StageSelectShowsTheStageAndGoesToPlans()
    {
        Host.Reset();
        // Twelve clears of 2000 each make a total of 24000 against a saved level of 1.
        Save(12, 1, 2000);

        Title title = Open(false);

        var score = title.Score.GetComponent<Score_Stage>();
        var list = title.ScrollArea.GetComponent<Lock_Stage>();
        // The total raises the level from 1 to 2. This shows the Panel_L2 panel and star 2, and
        // plays pon once.
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(Star(2), title.Star.GetComponent<Image>().sprite);
        Assert.True(score.Panel_L2.activeSelf);
        Assert.Equal(new[] { "pon" }, Host.Sounds);
        // With 12 clears the list scrolls to -200, the same as for 10 clears in the theory below.
        Assert.Equal(-200f, title.ScrollArea.transform.localPosition.y);
        // Index 11 is stage 12, the last cleared stage, which is open. Index 12 (stage 13) stays
        // locked.
        Assert.True(list.Stage_Button[11].enabled && !list.Stage_Lock[11].activeSelf);
        Assert.True(!list.Stage_Button[12].enabled && list.Stage_Lock[12].activeSelf);
        Assert.Contains("banner show " + Banner, Host.Ads);

        title.OnB2ButtonClicked();
        Assert.True(title.Stage_Image[11].activeSelf && !title.Stage_Image[0].activeSelf);
        Assert.True(score.HighScoreLabel.activeSelf);
        // The texts read stage 12's high score of 2000, the next threshold of 40000 and the total
        // of 12 × 2000 = 24000. The 99999 stored for stage 13 is not counted.
        Assert.Equal(new[] { "2000", "40000", "24000" }, new[] { score.highScoreText.text, score.NextscoreText.text, score.TotalscoreText.text });

        title.OnNEXTButtonClicked();
        float next = Time.time;
        Assert.True(Host.RunUntil(() => GameObject.Find("Explosion(Clone)") != null, 0.6f));
        Assert.Contains("bomber", Host.Sounds);
        Assert.True(Host.RunUntil(() => !title.Stage_Image[11].activeSelf, 0.6f));
        Assert.True(Host.RunUntil(() => Host.Ads.Contains("banner destroy " + Banner), 1.1f));
        Assert.True(Host.RunUntil(() => Active("PLANS"), 1.1f));
        // The whole exit, from the NEXT click through the explosion, the hidden preview and the
        // destroyed banner, takes 3 to 3.05 s before PLANS is active.
        Assert.InRange(Time.time - next, 3f, 3.05f);
        Assert.Equal("B-2", Title.getScene());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ExtraStageSelectShowsTheStageAndGoesToPlans()
    {
        Host.Reset();
        // Thirty-three clears open the first three extra stages. The total of 33 × 1000 = 33000 is
        // asserted after EX3 is chosen.
        Save(33, 2, 1000);

        Title_EX title = Open(true);

        var score = title.Score.GetComponent<Score_Stage>();
        var list = title.ScrollArea.GetComponent<Lock_Stage_EX>();
        Assert.Equal(Star(2), title.Star.GetComponent<Image>().sprite);
        // Title_EX scrolls to -300 here, the same value the theory below expects for 30 clears.
        Assert.Equal(-300f, title.ScrollArea.transform.localPosition.y);
        Assert.False(list.Stage_Lock[2].activeSelf);
        Assert.True(list.Stage_Lock[3].activeSelf);
        Assert.False(list.Stage_Button[11].enabled);

        title.OnEX3ButtonClicked();
        Assert.True(title.Stage_Image[2].activeSelf && !title.Stage_Image[0].activeSelf);
        Assert.Equal(new[] { "1000", "40000", "33000" }, new[] { score.highScoreText.text, score.NextscoreText.text, score.TotalscoreText.text });

        title.OnNEXTButtonClicked();
        Assert.True(Host.RunUntil(() => GameObject.Find("Explosion(Clone)") != null, 0.6f));
        // The extra screen must reach PLANS within 2.5 s after the explosion appears.
        Assert.True(Host.RunUntil(() => Active("PLANS"), 2.5f));
        Assert.Equal("EX-3", Title_EX.getScene());
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(false, "OnRETURNButtonClicked", "HOME")]
    [InlineData(false, "OnVSButtonClicked", "PLANS_VS")]
    [InlineData(true, "OnRETURNButtonClicked", "HOME")]
    public void ButtonsLeaveForTheirScenes(bool ex, string button, string scene)
    {
        Host.Reset();
        object title = Open(ex);

        Click(title, button);
        Host.Frame();

        Assert.True(Active(scene));
        if (button == "OnRETURNButtonClicked") Assert.Contains("banner destroy " + Banner, Host.Ads);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("OnD1ButtonClicked", "EF_Storm")]
    [InlineData("OnI1ButtonClicked", "EF_Snow")]
    [InlineData("OnM1ButtonClicked", "EF_Cloud")]
    [InlineData("OnC1ButtonClicked", "EF_Fire")]
    [InlineData("OnT1ButtonClicked", "EF_Bill")]
    public void NextPlaysTheEffectOfTheStageFamily(string button, string effect)
    {
        Host.Reset();
        Title title = Open(false);

        Click(title, button);
        title.OnNEXTButtonClicked();
        Host.Frame();

        var shown = new[] { title.EF_Storm, title.EF_Snow, title.EF_Cloud, title.EF_Fire, title.EF_Bill }.Where(e => e.activeSelf);
        Assert.Equal(new[] { effect }, shown.Select(e => e.name));
    }

    [Theory]
    [InlineData("OnEX9ButtonClicked", "EF_Snow", "EF_Fire")]
    [InlineData("OnEX12ButtonClicked", "EF_Cloud", "EF_Bill")]
    public void NextPlaysBothEffectsOfALateExtraStage(string button, string one, string two)
    {
        Host.Reset();
        Title_EX title = Open(true);

        Click(title, button);
        title.OnNEXTButtonClicked();
        Host.Frame();

        var shown = new[] { title.EF_Storm, title.EF_Snow, title.EF_Cloud, title.EF_Fire, title.EF_Bill }.Where(e => e.activeSelf);
        Assert.Equal(new[] { one, two }, shown.Select(e => e.name));
    }

    [Theory]
    [InlineData(false, 4, -1100f, 4)]
    [InlineData(false, 5, -650f, 5)]
    [InlineData(false, 10, -200f, 10)]
    [InlineData(false, 15, 250f, 15)]
    [InlineData(false, 20, 700f, 20)]
    [InlineData(false, 25, 1150f, 25)]
    [InlineData(false, 30, 1150f, 30)]
    [InlineData(false, 33, 0f, 30)]
    [InlineData(true, 30, -300f, 0)]
    [InlineData(true, 36, 0f, 6)]
    [InlineData(true, 42, 300f, 12)]
    public void ClearsScrollTheListAndUnlockStages(bool ex, int clears, float y, int open)
    {
        Host.Reset();
        Save(clears, 1, 0);

        object title = Open(ex);

        var area = (GameObject)((dynamic)title).ScrollArea;
        Assert.Equal(y, area.transform.localPosition.y);
        dynamic list = ex ? (object)area.GetComponent<Lock_Stage_EX>() : area.GetComponent<Lock_Stage>();
        GameObject[] locks = list.Stage_Lock;
        Button[] buttons = list.Stage_Button;
        Assert.Equal(open, locks.Count(l => !l.activeSelf));
        // The first open locks are paired with the first open buttons. Each pair must be unlocked
        // and enabled together, and the count on the next line rules out any enabled button beyond
        // them.
        Assert.All(locks.Take(open).Zip(buttons), p => Assert.True(!p.First.activeSelf && p.Second.enabled));
        Assert.Equal(open, buttons.Count(b => b.enabled));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(1, 14999, 1, 1, "15000", false)]
    [InlineData(2, 7500, 1, 2, "40000", true)]
    [InlineData(4, 10000, 2, 3, "120000", true)]
    [InlineData(4, 10000, 1, 3, "120000", false)]
    [InlineData(6, 20000, 3, 4, "Nothing", true)]
    public void TotalOfHighScoresSetsTheLevel(int clears, int each, int saved, int level, string next, bool levelUp)
    {
        Host.Reset();
        Save(clears, saved, each);
        Title title = Open(false);
        var score = title.Score.GetComponent<Score_Stage>();

        // Choosing stage D1 refreshes the panel texts read below.
        title.OnD1ButtonClicked();

        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(next, score.NextscoreText.text);
        Assert.Equal((clears * each).ToString(), score.TotalscoreText.text);
        Assert.Equal(levelUp && level < 4, score.Panel_L2.activeSelf);
        Assert.Equal(levelUp && level == 3, score.Panel_L3.activeSelf);
        Assert.Equal(levelUp, Host.Sounds.Contains("pon"));
        // The star sprite is checked only below level 4.
        if (levelUp && level < 4) Assert.Equal(Star(level), title.Star.GetComponent<Image>().sprite);
        Assert.Empty(Host.Errors);
    }
}
