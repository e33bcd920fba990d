/*
 * Exercises the player tank's controllers, shooters, shells, reticle and charge, and the app
 * version check. Stage resets the host, builds Player1 with a rigidbody, health and the chosen
 * controller, and wires its pads, turret, muzzle and shell prefab by field name. Only for
 * PlayerController and PlayerController_EX does it add a PlayerShotShell or PlayerShotShell_EX.
 * The static movePad and aimPad are then driven by Press, Drag and Release. Get reads a public
 * field by name, and Shots times the fire rate by catching new shell clones each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The player's tank, its shooting and charge, and the app's version.
public class PlayerTests
{
    /// <summary>
    /// Replaced by each Stage call and read by the tests after it, so they always point at the
    /// latest scene's pads.
    /// </summary>
    static TouchPad movePad, aimPad;

    static GameObject Pad(string name, string horizontal, string vertical)
    {
        var pad = new GameObject(name, typeof(RectTransform));
        var touch = pad.AddComponent<TouchPad>();
        // The aim pad is paired with Mouse X/Y and the move pad with Horizontal/Vertical through
        // these axis names.
        touch.horizontalAxisName = horizontal;
        touch.verticalAxisName = vertical;
        return pad;
    }

    // A stage's player as the scene holds it: Player1 with its rigidbody, health and controller,
    // the move and aim pads, PAUSE, and the shooter named PlayerShotShell.
    static GameObject Stage(Type controller, float attackInterval = 1f)
    {
        // Stage resets the host itself, so each test starts clean from this call.
        Host.Reset();
        GameObject player = null;
        Host.Open("Stage", () =>
        {
            var aim = Pad("TurnAndLookTouchpad", "Mouse X", "Mouse Y");
            var move = Pad("MoveTouchpad", "Horizontal", "Vertical");
            aimPad = aim.GetComponent<TouchPad>();
            movePad = move.GetComponent<TouchPad>();
            new GameObject("PAUSE").AddComponent<Pause>();
            player = new GameObject("Player1") { tag = "Player" };
            player.AddComponent<Rigidbody>();
            player.AddComponent<AudioSource>();
            var label = new GameObject("DeadLabel");
            // PlayerController_EX gets the extra-stage health script; every other controller gets
            // PlayerHealth.
            if (controller == typeof(PlayerController_EX)) player.AddComponent<PlayerHealth_EX>().DeadLabel = label;
            else player.AddComponent<PlayerHealth>().DeadLabel = label;
            var tank = player.AddComponent(controller);
            // Player and Player_EX both point at the same object, so the tank is found under
            // either field name.
            EnemyTests.Wire(tank, "Player", player);
            EnemyTests.Wire(tank, "Player_EX", player);
            EnemyTests.Wire(tank, "TurnAndLookTouchpad", aim);
            EnemyTests.Wire(tank, "MoveTouchpad", move);
            EnemyTests.Wire(tank, "TouchpadScript", aimPad);
            EnemyTests.Wire(tank, "Source2", player.GetComponent<AudioSource>());
            var turret = new GameObject("Turret");
            var muzzle = new GameObject("Muzzle");
            // With worldPositionStays false the muzzle sits at the turret's origin as its child.
            muzzle.transform.SetParent(turret.transform, false);
            EnemyTests.Wire(tank, "turret", turret.transform);
            EnemyTests.Wire(tank, "muzzle", muzzle.transform);
            EnemyTests.Wire(tank, "bulletPrefab", Resources.Load("Bullet_VS"));
            // Only these two controllers get a shooter; the early return leaves the older ones
            // without one.
            if (controller != typeof(PlayerController) && controller != typeof(PlayerController_EX)) return;
            var shooter = new GameObject("PlayerShotShell");
            // The cast to PlayerShotShell requires PlayerShotShell_EX to derive from it, which
            // lets the shared fields be set once for both.
            var shot = (PlayerShotShell)shooter.AddComponent(controller == typeof(PlayerController_EX) ? typeof(PlayerShotShell_EX) : typeof(PlayerShotShell));
            shot.Player = player.transform;
            shot.TurnAndLookTouchpad = aim;
            shot.bulletPrefab = Resources.Load("Bullet_VS") as GameObject;
            shot.attackInterval = attackInterval;
        });
        Host.Frame();
        return player;
    }

    /// <summary>
    /// Reads a public instance field through reflection. GetField yields null for a missing or
    /// non-public name, and GetValue then throws, failing the test.
    /// </summary>
    static T Get<T>(Component script, string field) { return (T)script.GetType().GetField(field).GetValue(script); }

    [Theory]
    [InlineData(typeof(PlayerController))]
    [InlineData(typeof(PlayerController_180526))]
    [InlineData(typeof(PlayerController_EX))]
    [InlineData(typeof(PlayerController_D))]
    [InlineData(typeof(PlayerController_old))]
    public void TankDrivesByTheMovePadAndAimsByTheAimPad(Type controller)
    {
        GameObject player = Stage(controller);
        var tank = player.GetComponent(controller);
        Transform turret = Get<Transform>(tank, "turret");
        // Until the first aim the turret keeps the rotation it was built with.
        Assert.Equal(Quaternion.identity, turret.rotation);

        // A drag of 2 right on the move pad and 30 right on the aim pad must leave both tank and
        // turret facing +x, with some vibration recorded.
        Host.Press(movePad);
        Host.Drag(movePad, 2f, 0f);
        Host.Press(aimPad);
        Host.Drag(aimPad, 30f, 0f);
        Host.Run(1f);

        Vector3 velocity = player.GetComponent<Rigidbody>().velocity;
        // The speed is positive along x but no more than maxSpeed, with 0.001 of leeway for float
        // error.
        Assert.True(velocity.x > 1f && velocity.magnitude <= Get<float>(tank, "maxSpeed") + 1e-3f);
        Assert.True(Vector3.Dot(player.transform.forward, Vector3.right) > 0.99f);
        Assert.True(Vector3.Dot(turret.forward, Vector3.right) > 0.99f);
        Assert.NotEmpty(Host.Vibrations);
        // Releasing the aim pad keeps the turret's last heading.
        Host.Release(aimPad);
        Host.Frame();
        Assert.True(Vector3.Dot(turret.forward, Vector3.right) > 0.99f);
        // The turret prefab's Follow_1P looks for a PlayerController until its first 0.5 s are up.
        Assert.DoesNotContain(Host.Errors, e => e.Contains(" " + controller.Name + "."));
    }

    // The older controllers' charge sound starts once per drag past the aim pad's dead zone.
    [Theory]
    [InlineData(typeof(PlayerController_D))]
    [InlineData(typeof(PlayerController_old))]
    public void ChargeSoundPlaysOncePerAimDrag(Type controller)
    {
        GameObject player = Stage(controller);
        // The Charge clip is wired by field name so its plays can be counted.
        EnemyTests.Wire(player.GetComponent(controller), "Charge", Host.Asset<AudioClip>("Charge"));
        Host.Press(aimPad);
        // A 30 drag passes the dead zone. After a release, a second press with a 30 drag upward
        // must play the clip again, two in all.
        Host.Drag(aimPad, 30f, 0f);
        Host.Run(0.5f);
        Host.Release(aimPad);
        Host.Frame();
        Host.Press(aimPad);
        Host.Drag(aimPad, 0f, 30f);
        Host.Frame();

        Assert.Equal(2, Host.Sounds.Count(s => s == "Charge"));
    }

    [Fact]
    public void TankIsBuiltFromTheLoadoutOrTheDefaultParts()
    {
        GameObject player = Stage(typeof(PlayerController));
        var tank = player.GetComponent<PlayerController>();
        Assert.Equal("TankBody_1N(Clone)", tank.Tank_Body.transform.parent.name);
        Assert.Same(player.transform, tank.Tank_Body.transform.parent.parent);
        Assert.Equal("Turret_1N(Clone)", tank.turret.name);
        Assert.Same(tank.turret, tank.muzzle.parent);

        Host.Reset();
        Plans.Player1_TankBody = Resources.Load("TankBody_1D") as GameObject;
        Plans.Player1_Turret = Resources.Load("Turret_1D") as GameObject;
        var loadout = new GameObject("Player1");
        loadout.AddComponent<Rigidbody>();
        var chosen = loadout.AddComponent<PlayerController>();
        chosen.Player = loadout;
        Host.Frame();
        Assert.Equal("TankBody_1D(Clone)", chosen.Tank_Body.transform.parent.name);
        Assert.Equal("Turret_1D(Clone)", chosen.turret.name);
    }

    // The normal controllers drop a pull past 15 and clamp the rest to 6; the older ones drop past
    // 10 and clamp to 4. One fixed step of force 100 gives a speed of pull * 100 * 0.02.
    [Theory]
    [InlineData(typeof(PlayerController), 10f, 12f)]
    [InlineData(typeof(PlayerController), 16f, 0f)]
    [InlineData(typeof(PlayerController), -10f, 12f)]
    [InlineData(typeof(PlayerController_D), 8f, 8f)]
    [InlineData(typeof(PlayerController_D), 11f, 0f)]
    public void MovePadInputIsClampedOrDropped(Type controller, float pull, float speed)
    {
        GameObject player = Stage(controller);
        Host.Press(movePad);
        Host.Drag(movePad, pull, 0f);

        Host.Frame();

        // PlayerController clamps a pull of 10 to 6, giving 6 × 100 × 0.02 = 12. A pull of −10
        // clamps by magnitude to the same 12, and 16 is past 15 so it gives 0. PlayerController_D
        // clamps 8 to 4, giving 8, and 11 is past 10 so it gives 0.
        Assert.Equal(speed, player.GetComponent<Rigidbody>().velocity.magnitude, 3);
    }

    [Fact]
    public void SpeedIsCappedAtMaxSpeed()
    {
        GameObject player = Stage(typeof(PlayerController));
        Host.Press(movePad);
        Host.Drag(movePad, 0f, 6f);

        Host.Run(1f);

        // A steady pull of 6 for a second would pass 30 without the cap; the measured speed is
        // held at 30.
        Assert.Equal(30f, player.GetComponent<Rigidbody>().velocity.magnitude, 3);
    }

    // A short pull buzzes 35 ms, then 25 ms while it keeps the same direction; a new direction
    // buzzes 35 again; a long pull buzzes 35 every 0.2 s with the engine sound.
    [Fact]
    public void VibrationIsWeakerWhileTheDirectionHolds()
    {
        GameObject player = Stage(typeof(PlayerController));
        var tank = player.GetComponent<PlayerController>();
        tank.Engine = Host.Asset<AudioClip>("Engine");
        Host.Press(movePad);
        Host.Drag(movePad, 2f, 0f);
        Host.Run(0.6f);
        // A 0.6 s pull of 2 gives one 35 ms buzz and then one 25 ms buzz while the direction
        // holds.
        Assert.Equal(new long[] { 35, 25 }, Host.Vibrations);

        Host.Drag(movePad, -2f, 0f);
        Host.Frame();
        // Reversing the pull counts as a new direction and buzzes 35 again.
        Assert.Equal(35, Host.Vibrations.Last());

        Host.Drag(movePad, 0f, 5f);
        Host.Run(0.5f);
        // A pull of 5 is long: the engine clip plays and the latest buzz is 35.
        Assert.Contains("Engine", Host.Sounds);
        Assert.Equal(35, Host.Vibrations.Last());
    }

    [Fact]
    public void TurretIgnoresSmallDragsOnTheAimPad()
    {
        GameObject player = Stage(typeof(PlayerController));
        Transform turret = player.GetComponent<PlayerController>().turret;
        Host.Press(aimPad);

        // A drag of (10, −10) stays inside the aim pad's dead zone, so the turret keeps facing +z.
        Host.Drag(aimPad, 10f, -10f);
        Host.Frame();
        Assert.True(Vector3.Dot(turret.forward, Vector3.forward) > 0.99f);

        Host.Drag(aimPad, 0f, -30f);
        Host.Frame();
        // A 30 drag downward swings the turret round to −z.
        Assert.True(Vector3.Dot(turret.forward, -Vector3.forward) > 0.99f);
    }

    // Runs frames and returns the times at which a new copy of the shell appeared.
    static List<float> Shots(string shell, float seconds)
    {
        var times = new List<float>();
        // Runs as many frames as fit in the given seconds at Host.FrameStep each.
        for (int i = 0; i < seconds / Host.FrameStep; i++)
        {
            Host.Frame();
            // Each clone found is renamed so Find moves on to the next new one. Several shells in
            // one frame each add the same time.
            for (var s = GameObject.Find(shell + "(Clone)"); s != null; s = GameObject.Find(shell + "(Clone)"))
            {
                s.name = "fired";
                times.Add(Time.time);
            }
        }
        return times;
    }

    // Fire on the aim pad shoots no faster than the interval; the turret (Follow_1P) jumps
    // back behind the player at each shot and returns to its offset, height too, 0.2 s later.
    [Theory]
    [InlineData(typeof(PlayerController))]
    [InlineData(typeof(PlayerController_EX))]
    public void AimPadFiresAtTheIntervalAndTheTurretRecoils(Type controller)
    {
        GameObject player = Stage(controller, 0.5f);
        var tank = player.GetComponent(controller);
        Transform turret = Get<Transform>(tank, "turret");
        // The muzzle sits 10 ahead of the turret. offset and offset_O are both (0, 1, 0), so the
        // turret rests 1 above the player.
        Get<Transform>(tank, "muzzle").localPosition = new Vector3(0f, 0f, 10f);
        var follow = turret.GetComponent<Follow_1P>();
        follow.offset = follow.offset_O = new Vector3(0f, 1f, 0f);
        // After 0.6 s, Follow_1P is expected to hold the shooter's 0.5 s interval.
        Host.Run(0.6f);
        Assert.Equal(0.5f, turret.GetComponent<Follow_1P>().attackInterval);

        Host.Press(aimPad);
        Host.Frame();
        // The press fires at once, and the turret sits 0.2 behind the player on z. 0.22 s later it
        // is back at z offset 0 and height 1.
        Assert.Equal(-0.2f, turret.position.z - player.transform.position.z, 3);
        Host.Run(0.22f);
        Assert.Equal(0f, turret.position.z - player.transform.position.z, 3);
        Assert.Equal(1f, turret.position.y - player.transform.position.y, 3);
        // The first bullet is renamed so Shots counts only the later ones.
        GameObject.Find("Bullet_VS(Clone)").name = "fired";

        var times = Shots("Bullet_VS", 2f);
        // Over 2 s at a 0.5 s interval four more shots are expected, each 0.5 to 0.53 s apart; the
        // margin allows for frame rounding.
        Assert.Equal(4, times.Count);
        for (int i = 1; i < times.Count; i++) Assert.InRange(times[i] - times[i - 1], 0.5f, 0.53f);
    }

    // The interval is scaled by the chosen shell, then at levels 2 and 3 by 0.8 and the shell's
    // level factor.
    [Theory]
    [InlineData(null, 1, 1f)]
    [InlineData("PlayerShell_D", 1, 1.5f)]
    [InlineData("PlayerShell_D_L2", 2, 0.96f)]
    [InlineData("PlayerShell_C_L3", 3, 0.64f)]
    public void FireIntervalFollowsShellAndLevel(string shell, int level, float interval)
    {
        Host.Reset();
        Plans.Player1_Shell = shell == null ? null : Resources.Load(shell) as GameObject;
        Title.Level = level;
        var shot = new GameObject("PlayerShotShell").AddComponent<PlayerShotShell>();
        shot.attackInterval = 1f;
        Host.Frame();
        // With no shell at level 1 the interval stays 1, and PlayerShell_D makes it 1.5. At level
        // 2, PlayerShell_D_L2 gives 0.96 = 0.8 × 1.2. At level 3, PlayerShell_C_L3 gives 0.64 =
        // 0.8 × 0.8.
        Assert.Equal(interval, shot.attackInterval, 4);
    }

    // The extra stages' shooter scales by the level Title_EX chose; Title never starts there.
    [Fact]
    public void ExtraStageFireIntervalFollowsTheExtraSelectLevel()
    {
        Host.Reset();
        Plans.Player1_Shell = Resources.Load("PlayerShell_C_L3") as GameObject;
        // Title.Level is 0 while Title_EX.Level is 3, so the result shows the extra shooter reads
        // Title_EX. The expected 0.32 is 0.64 × 0.5, the same ratio as the normal L3 case.
        Title.Level = 0;
        Title_EX.Level = 3;
        var shot = new GameObject("PlayerShotShell").AddComponent<PlayerShotShell_EX>();
        shot.attackInterval = 0.5f;
        Host.Frame();
        Assert.Equal(0.32f, shot.attackInterval, 4);
    }

    [Fact]
    public void ReturnKeyFiresTheNoPadTank()
    {
        Host.Reset();
        var player = new GameObject("Player1_NP");
        player.AddComponent<Rigidbody>();
        // The no-pad tank has no touch pads wired; its shooter fires while Return is held.
        player.AddComponent<PlayerController_NP>().Player1_NP = player;
        var shot = new GameObject("PlayerShotShell").AddComponent<PlayerShotShel_NP>();
        shot.Player1_NP = player.transform;
        shot.shotSpeed = 1000f;
        shot.attackInterval = 0.5f;
        Host.Frame();

        Host.HoldKey(KeyCode.Return);
        var times = Shots("Bullet_VS", 1.2f);

        // Holding Return for 1.2 s at a 0.5 s interval is expected to give two shots, and the
        // fired shell must move toward +z.
        Assert.Equal(2, times.Count);
        Assert.True(GameObject.Find("fired").GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.Empty(Host.Errors);
    }

    // The reticle turns red over an enemy on the turret's line, and another colour over anything
    // else.
    [Theory]
    [InlineData(typeof(PlayerController))]
    [InlineData(typeof(PlayerController_EX))]
    public void ReticleIsRedOverAnEnemy(Type controller)
    {
        GameObject player = Stage(controller);
        Image reticle = null, sight = null;
        GameObject enemy = null;
        Host.Build(() =>
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0f, 10f, -10f);
            enemy = new GameObject("Enemy") { tag = "Enemy" };
            enemy.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
            // A 4-wide box 20 ahead on +z lies on the line of a turret that has not turned, so the
            // first check sees an enemy.
            enemy.transform.position = new Vector3(0f, 0f, 20f);
            var ui = new GameObject("AimImage", typeof(RectTransform));
            reticle = ui.AddComponent<Image>();
            if (controller == typeof(PlayerController))
            {
                var aim = ui.AddComponent<AimImage2>();
                aim.Player = player.transform;
                // −1 sets every layer bit, so the cast is not filtered by layer.
                aim.mask = -1;
                aim.AimImage = reticle;
            }
            else
            {
                var aim = ui.AddComponent<AimImage2_EX>();
                aim.Player = player.transform;
                aim.mask = -1;
                aim.AimImage = reticle;
            }
            var eye = new GameObject("Sight");
            sight = eye.AddComponent<Image>();
            eye.AddComponent<Aim>().aimImage = sight;
        });
        // Two frames run before the colours are first read.
        Host.Frame(2);
        Assert.Equal(Color.red, reticle.color);
        Assert.Equal(Color.red, sight.color);

        // Untagging the enemy keeps its collider, so the line still hits something that is not an
        // Enemy. The reticle should then turn green and the sight cyan.
        enemy.tag = "Untagged";
        Host.Frame();
        Assert.Equal(new Color(0.2f, 0.8f, 0.2f, 1f), reticle.color);
        Assert.Equal(new Color(0f, 1f, 1f, 1f), sight.color);
        Assert.DoesNotContain(Host.Errors, e => e.Contains(" AimImage2") || e.Contains(" Aim."));
    }

    [Theory]
    [InlineData(typeof(Bullet_VS))]
    [InlineData(typeof(Bullet_VS_L3))]
    [InlineData(typeof(PlayerBullet_M))]
    [InlineData(typeof(PlayerBullet_T))]
    [InlineData(typeof(BOSSPlayerBullet_D))]
    [InlineData(typeof(BOSSPlayerBullet_D2))]
    [InlineData(typeof(BOSSPlayerBullet_D_L3))]
    public void ShellsPushWhatTheyHit(Type script)
    {
        Host.Reset();
        var shell = new GameObject("Shell");
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<AudioSource>();
        var s = shell.AddComponent(script);
        EnemyTests.Wire(s, "force", 500f);
        EnemyTests.Wire(s, "effectPrefab1", Host.Asset<GameObject>("Effect"));
        EnemyTests.Wire(s, "BulletDestroy", 5f);
        EnemyTests.Wire(s, "timeSet", 5f);
        EnemyTests.Wire(s, "Fair2_time", 5f);
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.AddComponent<Rigidbody>();
        enemy.transform.position = new Vector3(0f, 0f, 3f);
        Host.Frame();

        Host.Collide(shell, enemy);

        // A force of 500 on an enemy of default mass 1 gives the expected z speed of 10, that is
        // 500 × 0.02.
        Assert.Equal(10f, enemy.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TShellFliesAfterItsDelayWithOneShot()
    {
        Host.Reset();
        var shell = new GameObject("Shell", typeof(Rigidbody), typeof(AudioSource)).AddComponent<PlayerBullet_T>();
        shell.shotSpeed = 100f;
        shell.Fair2_time = 1f;
        shell.BulletDestroy = 2f;
        shell.cannon2 = Host.Asset<AudioClip>("cannon2");

        // Fair2_time of 1 s is the delay: by 1.5 s the shell moves along +z and cannon2 has played
        // exactly once.
        Host.Run(1.5f);

        Assert.True(shell.GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.Single(Host.Sounds, "cannon2");
        Assert.Empty(Host.Errors);
    }

    // A B shell bursts 2 s after firing: it becomes a "Shell" with a blast-sized box, and goes 1.5
    // s later; the level-3 one bursts at once when a shell hits it. Either bursts once.
    [Theory]
    [InlineData(typeof(Shell_B), false)]
    [InlineData(typeof(Shell_B_L3), true)]
    public void BShellBursts(Type script, bool hit)
    {
        Host.Reset();
        var shell = new GameObject("Shell_B");
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<AudioSource>();
        shell.AddComponent<BoxCollider>();
        shell.AddComponent<Renderer>();
        var s = shell.AddComponent(script);
        // Bomber_size 8 is the box size expected after the burst.
        EnemyTests.Wire(s, "Bomber_size", 8f);
        EnemyTests.Wire(s, "objectHP", 1);
        EnemyTests.Wire(s, "effectPrefab", Host.Asset<GameObject>("Blast"));
        EnemyTests.Wire(s, "kaze", Host.Asset<AudioClip>("kaze"));
        Host.Frame();

        // The level-3 shell is hit by an EnemyShell at 1 s, before its 2 s burst time; the other
        // simply runs past 2 s.
        if (hit) { Host.Run(1f); Host.Collide(shell, new GameObject("EnemyShell") { tag = "EnemyShell" }); }
        else Host.Run(2.05f);

        Assert.Equal("Shell", shell.tag);
        Assert.Equal(8f, shell.GetComponent<BoxCollider>().size.x);
        // A further collision after the burst must not burst it again, which the single kaze sound
        // proves. The 1.6 s run covers the 1.5 s removal.
        Host.Collide(shell, new GameObject("Rock"));
        Host.Run(1.6f);
        Assert.True(shell == null);
        Assert.Single(Host.Sounds, "kaze");
    }

    [Fact]
    public void ParticleHitMarksTheObjectAsAPlayerShell()
    {
        Host.Reset();
        var target = new GameObject("Target");
        target.AddComponent<DamegeEffect>();

        // SendMessage calls OnParticleCollision on the target, as a particle hit would.
        target.SendMessage("OnParticleCollision", new GameObject("Spark"));

        Assert.Equal("PlayerShell", target.tag);
    }

    // An enemy kept in the radar for timeOut arms the charge; re-entering it with Fire held
    // rams the player at it with the lance out, and some seconds after it leaves all is restored.
    [Theory]
    [InlineData(typeof(PlayerChase_C_P), 3f)]
    [InlineData(typeof(PlayerChase_C_P_L3), 4.5f)]
    public void ChargeLocksOnRamsAndRestores(Type script, float restore)
    {
        GameObject player = Stage(typeof(PlayerController));
        var tank = player.GetComponent<PlayerController>();
        GameObject radar = null, lance = null, enemy = null;
        Host.Build(() =>
        {
            radar = new GameObject("Radar");
            radar.transform.SetParent(player.transform, false);
            lance = new GameObject("Lance");
            var chase = radar.AddComponent(script);
            EnemyTests.Wire(chase, "Lance", lance);
            EnemyTests.Wire(chase, "Shield", new GameObject("Shield"));
            EnemyTests.Wire(chase, "timeOut", 1f);
            EnemyTests.Wire(chase, "force", 500f);
            EnemyTests.Wire(chase, "effectPrefab", Host.Asset<GameObject>("Blast"));
            EnemyTests.Wire(chase, "effectPrefab_o", Host.Asset<GameObject>("Warning"));
            enemy = new GameObject("Enemy") { tag = "Enemy" };
            enemy.AddComponent<Rigidbody>();
            enemy.transform.position = new Vector3(10f, 0f, 0f);
        });
        Host.Frame();
        Assert.False(lance.activeSelf);

        // Staying 1.1 s, past the 1 s timeOut, arms the charge. Pressing the aim pad holds Fire
        // for the re-entry.
        Host.Trigger(radar, enemy);
        Host.Run(1.1f);
        Host.Trigger(radar, enemy, Contact.Exit);
        Host.Press(aimPad);
        Host.Trigger(radar, enemy);

        Assert.True(lance.activeSelf);
        Assert.Equal("Shell", player.tag);
        // The charge raises maxSpeed from 30 to 130 and pushes the player toward the enemy at x =
        // 10.
        Assert.Equal(130f, tank.maxSpeed);
        Assert.True(player.GetComponent<Rigidbody>().velocity.x > 0f);

        Host.Trigger(radar, enemy, Contact.Exit);
        // restore is 3 s for the basic charge and 4.5 s for L3: the lance is still out 0.1 s
        // before it and gone 0.1 s after.
        Host.Run(restore - 0.1f);
        Assert.True(lance.activeSelf);
        Host.Run(0.2f);
        Assert.False(lance.activeSelf);
        Assert.Equal("Player", player.tag);
        Assert.Equal(30f, tank.maxSpeed);

        // The next lock-on counts down from the start again.
        Host.Trigger(radar, enemy);
        // 0.3 s is short of timeOut, so the re-entry does not charge.
        Host.Run(0.3f);
        Host.Trigger(radar, enemy, Contact.Exit);
        Host.Trigger(radar, enemy);
        Assert.False(lance.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // The app's version, read from the phone.
    [Fact]
    public void VersionIsReadFromThePhone()
    {
        Host.Reset();
        var check = new GameObject("Version").AddComponent<AndroidVersionCheck>();

        Host.Frame();

        // After Host.Reset the phone is expected to report version 1.0.
        Assert.Equal("1.0", check.versionName);
        Assert.Empty(Host.Errors);
    }
}
