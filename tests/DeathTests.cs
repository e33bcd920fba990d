/*
 * Builds a player with PlayerHealth, or the preview PlayerHealth_NP, and drives it with Host
 * collisions, messages and elapsed time. The tests check life loss, the red hit flash, sounds and
 * vibration, the grey death screen and the game-over freeze. Stage assembles a stage player and
 * wires PlayerHealth through BossTests.Wire, and Grey reads the camera's Grayscale flag as the
 * sign of death. One test opens the PLANS scene so the preview tank's return to it can be checked,
 * and one compares the HP bar with life.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The player's damage and death.
public class DeathTests
{
    /// <summary>A normal stage's player: with tank, its PlayerController builds the tank and the aim
    /// pad and shooter it reads are there; the camera, PAUSE, dead label, hidden buttons and
    /// interstitial it wires to PlayerHealth.</summary>
    internal static PlayerHealth Stage(int life, bool tank = true)
    {
        PlayerHealth health = null;
        Host.Build(() =>
        {
            new GameObject("PAUSE", typeof(Pause));
            var player = new GameObject("Player1", typeof(Rigidbody), typeof(AudioSource));
            // Without tank, no PlayerController, touch pads or shooter are created; only the
            // health, camera, PAUSE and buttons exist.
            if (tank)
            {
                var aim = new GameObject("TurnAndLookTouchpad", typeof(RectTransform), typeof(TouchPad));
                var controller = player.AddComponent<PlayerController>();
                controller.Player = player;
                controller.TurnAndLookTouchpad = aim;
                controller.MoveTouchpad = new GameObject("MoveTouchpad", typeof(RectTransform), typeof(TouchPad));
                var shooter = new GameObject("PlayerShotShell").AddComponent<PlayerShotShell>();
                shooter.Player = player.transform;
                shooter.TurnAndLookTouchpad = aim;
            }
            var camera = new GameObject("Main Camera", typeof(Grayscale));
            camera.AddComponent<ChaseCamera_N_Stage>().target = player;
            var restart = new GameObject("ReStart_Button");
            var back = new GameObject("ReturnStageSelect_Button");
            // Both buttons start inactive so the game-over test can see death turn them on.
            restart.SetActive(false);
            back.SetActive(false);
            // Wire takes name and value pairs: each string names a PlayerHealth member, such as
            // M_Camera or ReStart_Button, which the tests later read back, and the value after it
            // is what that member is given.
            health = BossTests.Wire(player.AddComponent<PlayerHealth>(), "life", life, "Player", player.transform,
                "Gun", new GameObject("Gun", typeof(Renderer)), "M_Camera", camera, "ReStart_Button", restart,
                "ReturnStageSelect_Button", back, "InterstitialAd", new GameObject("InterstitialAd", typeof(AdMob_Interstitial)));
        });
        return health;
    }

    static bool Grey(PlayerHealth health) { return health.M_Camera.GetComponent<Grayscale>().enabled; }

    [Fact]
    public void EnemyShellsCostLifeWithAFlashThenDeathGreysAndFreezes()
    {
        Host.Reset();
        PlayerHealth health = Stage(2);
        // A frame runs before the hit so that Tank_Body exists on the PlayerController and its
        // renderer can be read.
        Host.Frame();
        var shell = new GameObject("EnemyShell") { tag = "EnemyShell" };
        Renderer hull = health.GetComponent<PlayerController>().Tank_Body.GetComponent<Renderer>();

        // This first shell takes one of two life points. The hull turns red, a vibration of 500
        // and the kan sound are recorded, and after 0.5 seconds the hull is white again.
        Host.Collide(health.gameObject, shell);
        Assert.Equal(1, health.life);
        Assert.Equal(Color.red, hull.material.color);
        Assert.Contains(500L, Host.Vibrations);
        Assert.Equal(new[] { "kan" }, Host.Sounds);
        Host.Run(0.5f);
        Assert.Equal(Color.white, hull.material.color);
        Assert.False(Grey(health));

        Host.Collide(health.gameObject, shell);
        Assert.Equal(0, health.life);
        Assert.True(Grey(health));
        // The dead label must still be hidden 2.9 seconds after the killing shell and shown at 3.
        // At that point time is frozen at timeScale 0, both buttons are shown and the player is
        // deactivated.
        Host.Run(2.9f);
        Assert.False(health.DeadLabel.activeSelf);
        Host.Run(0.1f);
        Assert.True(health.DeadLabel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(health.ReStart_Button.activeSelf && health.ReturnStageSelect_Button.activeSelf);
        Assert.False(health.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // Each way to die (a last shell, the DEAD plane, the timer's PlayerDeadMessage) shows the game
    // over before the clear, and none once PAUSE has had DestroyBOSS's NEXTMessage.
    [Theory]
    [InlineData("EnemyShell", true)]
    [InlineData("DEAD", false)]
    [InlineData("DEAD", true)]
    [InlineData(null, false)]
    [InlineData(null, true)]
    public void DeathShowsTheGameOverOnlyBeforeTheClear(string tag, bool cleared)
    {
        Host.Reset();
        PlayerHealth health = Stage(1);
        Host.Frame();
        // Cleared rows send NEXTMessage to PAUSE before the death. The game over must then not
        // appear: no grey, no label, and timeScale left at 1.
        if (cleared) GameObject.Find("PAUSE").SendMessage("NEXTMessage");

        // A null tag kills through PlayerDeadMessage; otherwise a collision with an object
        // carrying that tag does it, and with life 1 a single hit is enough.
        if (tag == null) health.SendMessage("PlayerDeadMessage");
        else Host.Collide(health.gameObject, new GameObject(tag) { tag = tag });
        Host.Run(3f);

        Assert.Equal(!cleared, Grey(health));
        Assert.Equal(!cleared, health.DeadLabel.activeSelf);
        Assert.Equal(cleared ? 1f : 0f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PreviewTankLosesLifeToShellsAndHardKnocksThenGoesBackToPlans()
    {
        Host.Reset();
        PlayerHealth_NP health = null;
        Host.Open("PLANS", () =>
        {
            var player = new GameObject("Player_NP", typeof(Rigidbody), typeof(AudioSource));
            player.AddComponent<PlayerController_NP>().Player1_NP = player;
            health = BossTests.Wire(player.AddComponent<PlayerHealth_NP>(), "life", 3, "Player1_NP", player.transform);
        });
        Host.Frame();
        Renderer hull = health.GetComponent<PlayerController_NP>().Tank_Body_NP.GetComponent<Renderer>();
        var rock = new GameObject("Rock", typeof(Rigidbody)) { tag = "Object" };

        // An Object-tagged rock at 60 leaves life at 3, and one at 61 costs a point, so the
        // hard-knock speed lies between the two.
        rock.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 60f);
        Host.Collide(health.gameObject, rock);
        Assert.Equal(3, health.life);
        rock.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 61f);
        Host.Collide(health.gameObject, rock);
        Assert.Equal(2, health.life);
        Assert.Equal(Color.red, hull.material.color);

        var shell = new GameObject("EnemyShell") { tag = "EnemyShell" };
        // Two shells take the last 2 points; the blast effect must still be there at 0.98 seconds
        // and the scene back on PLANS by 1.02.
        Host.Collide(health.gameObject, shell);
        Host.Collide(health.gameObject, shell);
        Host.Run(0.98f); // the blast (1 s long) still sounds from the tank and its effect shows
        Assert.True(health.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("effectPrefab2(Clone)"));
        Host.Run(0.04f);
        Assert.Equal("PLANS", SceneManager.GetActiveScene().name);
        // A destroyed Unity object compares equal to null, so this shows the health component no
        // longer exists.
        Assert.True(health == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerDBarFollowsLifeAndTheBlastSounds()
    {
        Host.Reset();
        PlayerHealth health = null;
        Slider bar = null;
        PlayerDestroy blast = null;
        Host.Build(() =>
        {
            var player = new GameObject("Player_D", typeof(AudioSource));
            health = BossTests.Wire(player.AddComponent<PlayerHealth>(), "life", 4);
            blast = BossTests.Wire(player.AddComponent<PlayerDestroy>());
            bar = new GameObject("PSlider").AddComponent<Slider>();
            bar.maxValue = 100f;
            new GameObject("PlayerHP", typeof(PlayerHP_D));
        });
        Host.Frame();
        // Life 4 fills the slider to its 100-point maximum; at life 3 it must read 75, three
        // quarters of maxValue.
        Assert.Equal(100f, bar.value);

        health.life = 3; // as an enemy shell leaves it
        Host.Frame();
        Assert.Equal(75f, bar.value);

        // Abomb1 is called directly and must record bomb1 as the only sound.
        blast.Abomb1();
        Assert.Equal(new[] { "bomb1" }, Host.Sounds);
    }
}
