/*
 * Builds small boss-stage scenes and checks boss damage, stage-clear scoring and records, cannons,
 * boss shells and timed stage props by stepping play time through Host. Wire fills a script's
 * fields as its scene would: first from name/value pairs, then with plain objects for each public
 * reference still null. Each test therefore names only the values it cares about. Count renames
 * every object it counts, so a later count of the same "(Clone)" name sees only shells made since.
 * Every test begins with Host.Reset because the engine's state is shared across the process, and
 * most end by asserting that Host.Errors stayed empty.
 */
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The boss and the stage clear.
public class BossTests
{
    /// <summary>Wires a script as its scene does: the named fields it has (private serialized ones
    /// too), then a plain object for each unset GameObject (with a Light for D_Light), a label for
    /// each Text, a source for each AudioSource and a clip for each AudioClip.</summary>
    internal static T Wire<T>(T script, params object[] named) where T : Component
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // The pairs alternate name, value: for example "life", 7 sets life to 7. Private fields
        // are reached too. A name the script lacks gives a null FieldInfo and is skipped, so one
        // list can serve several script types. The pairs are set before the defaults below, so the
        // loop leaves them alone.
        for (int i = 0; i < named.Length; i += 2) script.GetType().GetField((string)named[i], all)?.SetValue(script, named[i + 1]);
        // Only public fields get defaults; a private reference stays null unless a pair sets it.
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Value-type fields such as ints box to a non-null object, so they are never touched
            // here.
            if (f.GetValue(script) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, f.Name == "D_Light" ? new GameObject(f.Name, typeof(Light)) : new GameObject(f.Name));
            // The Text's object gets a RectTransform so that Graphic.rectTransform, which casts
            // transform, is not null.
            if (f.FieldType == typeof(Text)) f.SetValue(script, new GameObject(f.Name, typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            if (f.FieldType == typeof(AudioSource)) f.SetValue(script, new GameObject(f.Name, typeof(AudioSource)).GetComponent<AudioSource>());
            if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Host.Asset<AudioClip>(f.Name));
        }
        return script;
    }

    /// <summary>How many active objects bear the name; each one counted is renamed, so a later
    /// count sees only new ones.</summary>
    internal static int Count(string name)
    {
        int n = 0;
        // Each pass finds one more active object with the name and renames it. The loop ends when
        // none is left, so two clones give 2 and are both renamed "… counted".
        for (GameObject go; (go = GameObject.Find(name)) != null; n++) go.name = name + " counted";
        return n;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        var prefab = Host.Asset<GameObject>(name);
        // The components go onto the asset itself, so each instance made from it carries them.
        foreach (var type in components) prefab.AddComponent(type);
        return prefab;
    }

    static GameObject Part(string name, Transform boss)
    {
        var part = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody), typeof(Renderer));
        // Passing false for worldPositionStays puts the part at the boss's own origin. The part is
        // kinematic, so it does not fall until the boss's death changes that, as the first boss
        // test checks.
        part.transform.SetParent(boss, false);
        part.GetComponent<Rigidbody>().isKinematic = true;
        return part;
    }

    /// <summary>A boss stage: the boss and its parts, the player with 7 lives, a 2:00.5 Timer, the
    /// Score of stage 12, the camera, an enemy, PAUSE and the win label.</summary>
    static T Boss<T>(int hp, params object[] more) where T : MonoBehaviour
    {
        T boss = null;
        // Everything is built inside the Host.Build callback, so the objects belong to the new
        // scene rather than the previous one.
        Host.Build(() =>
        {
            var player = Wire(new GameObject("Player1").AddComponent<PlayerHealth>(), "life", 7);
            var timer = TimerTests.Clock(typeof(Timer), 2, 0.5f, player.gameObject);
            var score = Wire(new GameObject("Score", typeof(AudioSource)).AddComponent<Score>(),
                "Player", player.gameObject, "Timer", timer.gameObject, "StageNo", 12, "StagePoint", 100);
            var camera = new GameObject("Main Camera", typeof(Grayscale));
            // The lone tagged "Enemy" at (40, 0, 40) is the point the camera is measured against
            // after the clear.
            camera.AddComponent<ChaseCamera_N_Stage>().target = player.gameObject;
            new GameObject("Enemy") { tag = "Enemy" }.transform.position = new Vector3(40f, 0f, 40f);
            var go = new GameObject("BOSS", typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource));
            boss = go.AddComponent<T>();
            // The caller's pairs come first. Because Wire sets the pairs in order, a name repeated
            // in the fixed list below would overwrite the caller's value.
            Wire(boss, more.Concat(new object[] { "objectHP", hp, "BOSS_wait", 100, "TankBody", Part("TankBody", go.transform),
                "TurretBody", Part("TurretBody", go.transform), "Gun", Part("Gun", go.transform), "M_Camera", camera,
                "Score", score.gameObject, "PAUSE", new GameObject("PAUSE", typeof(Pause)) }).ToArray());
        });
        // One frame runs so the start-up work of the built scripts is done before the test acts.
        Host.Frame();
        return boss;
    }

    static void HitUntil(Component boss, Func<bool> done)
    {
        var shell = new GameObject("Shell") { tag = "Shell" };
        // A shell hits every 0.52 s of play. The 40-hit cap, about 21 s, stops a boss that never
        // reaches the condition from looping forever; the test's next assertion then fails
        // instead.
        for (int i = 0; i < 40 && !done(); i++)
        {
            Host.Run(0.52f);
            Host.Collide(boss.gameObject, shell);
        }
    }

    [Fact]
    public void BossFallsSpeedsUpAtHalfAndScoresAndClearsTheStage()
    {
        Host.Reset();
        // With 11 stages cleared and this boss on stage 12, the clear count is expected to rise to
        // 12.
        PlayerPrefs.SetInt("CLEARNo", 11);
        var second = new GameObject("Shott_Position2");
        second.transform.position = new Vector3(5f, 0f, 0f);
        var cannon = Wire(new GameObject("Cannon", typeof(AudioSource)).AddComponent<BOSS_ShottShell_T>(),
            "enemyShellPrefab", Prefab("BOSSShell", typeof(Rigidbody)), "shotSpeed", 500f, "timeOut", 1f,
            "muzzle", new GameObject("Muzzle").transform, "Shott_Position2", second.transform);
        var boss = Boss<DestroyBOSS_T>(16, "BOSSShott", cannon.gameObject);
        // The first volley is a single shell within 1.1 s. This count renames it, so the next
        // count sees only later shells.
        Assert.True(Host.RunUntil(() => Count("BOSSShell(Clone)") == 1, 1.1f));

        HitUntil(boss, () => boss.objectHP == 15);
        Assert.Single(Host.Sounds, s => s == "ChargeUp");
        Assert.True(Host.RunUntil(() => GameObject.Find("BOSSShell(Clone)") != null, 1.1f));
        // After the hit, a volley brings two new shells at once; the second cannon position at (5,
        // 0, 0) is wired in for this.
        Assert.Equal(2, Count("BOSSShell(Clone)"));

        HitUntil(boss, () => boss.objectHP == 0);
        var score = GameObject.Find("Score").GetComponent<Score>();
        int time = (int)GameObject.Find("Timer").GetComponent<Timer>().totalTime;
        // Life 7 times 1.2 is 8.4, truncated to 8. If 110 whole seconds remain, the score is 8 ×
        // 110 + 100 = 980. The time is read after the kill, so it matches what the score used.
        string expected = ((int)(7 * 1.2) * time + 100).ToString();
        Assert.True(score.ScoreLabel.activeSelf && boss.WinLabel.activeSelf);
        Assert.Equal(expected, score.scoreText.text);
        Assert.Equal(expected, score.highScoreText.text);
        Assert.Equal(int.Parse(expected), PlayerPrefs.GetInt("highScore12"));
        Assert.Equal(12, PlayerPrefs.GetInt("CLEARNo"));
        // The dead boss's body is no longer kinematic and its gun's collider is on.
        Assert.False(boss.TankBody.GetComponent<Rigidbody>().isKinematic);
        Assert.True(boss.Gun.GetComponent<BoxCollider>().enabled);

        Pause pause = boss.PAUSE.GetComponent<Pause>();
        Assert.False(pause.Clear);
        // The clear flag is false right after the kill and true within half a second, by which
        // time the boss object is inactive.
        Host.Run(0.5f);
        Assert.True(pause.Clear);
        Assert.False(boss.gameObject.activeSelf);

        Transform camera = boss.M_Camera.transform;
        // This is the distance on the ground plane only, from the camera to the remaining enemy. A
        // drop of more than 5 in 2 s shows the camera heading toward it after the clear.
        Func<float> off = () => Vector3.Distance(new Vector3(camera.position.x, 0f, camera.position.z), new Vector3(40f, 0f, 40f));
        float before = off();
        Host.Run(2f);
        Assert.True(off() < before - 5f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NormalBossChargesOnceAtTenAndIsClearedASecondAfterItFalls()
    {
        Host.Reset();
        var boss = Boss<DestroyBOSS>(11);

        // With 11 HP, the drop to 9 passes 10, where the single ChargeUp sound plays. Further hits
        // down to 0 add no second one.
        HitUntil(boss, () => boss.objectHP == 9);
        Assert.Single(Host.Sounds, s => s == "ChargeUp");
        HitUntil(boss, () => boss.objectHP == 0);
        Assert.Single(Host.Sounds, s => s == "ChargeUp");
        Assert.True(boss.WinLabel.activeSelf);

        Pause pause = boss.PAUSE.GetComponent<Pause>();
        // Not yet clear at 0.98 s but clear one frame later, which pins the delay after the fall
        // to within a frame of one second.
        Host.Run(0.98f);
        Assert.False(pause.Clear);
        Host.Frame();
        Assert.True(pause.Clear);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BossHPBarFallsWithItsHP()
    {
        Host.Reset();
        Slider bar = null;
        Host.Build(() =>
        {
            var boss = new GameObject("BOSS_D", typeof(BoxCollider), typeof(AudioSource));
            Wire(boss.AddComponent<DestroyEnemy>(), "objectHP", 4, "TankBody", Part("TankBody", boss.transform),
                "TurretBody", Part("TurretBody", boss.transform), "Gun", Part("Gun", boss.transform));
            bar = new GameObject("BSlider").AddComponent<Slider>();
            bar.maxValue = 100f;
            new GameObject("BOSSHP", typeof(BOSSHP_D));
        });
        Host.Frame();
        // The bar starts full at its maxValue of 100. One hit takes the boss from 4 to 3 HP, and
        // 3/4 of 100 gives 75.
        Assert.Equal(100f, bar.value);

        Host.Collide(GameObject.Find("BOSS_D"), new GameObject("Shell") { tag = "Shell" });
        Host.Frame();
        Assert.Equal(75f, bar.value);
    }

    // Life x whole seconds left (100) + stage points (50), life x 1.2 truncated while the partner
    // lives (Score_D: no bonus, no points); the high score and clear count only rise; a shell
    // stage's first clear shows its unlock.
    [Theory]
    [InlineData(typeof(Score), typeof(Timer), 12, false, 0, 11, 850, 850, 12, "")]
    [InlineData(typeof(Score), typeof(Timer), 12, true, 0, 11, 750, 750, 12, "")]
    [InlineData(typeof(Score_Light), typeof(Timer_Light), 10, false, 5000, 9, 850, 5000, 10, "I_Shell increases!")]
    [InlineData(typeof(Score_Timer_Light_nightfall), typeof(Timer_Light_nightfall), 15, true, 100, 20, 750, 750, 20, "")]
    [InlineData(typeof(Score_Town), typeof(Timer_TOWN), 20, false, 0, 19, 850, 850, 20, "M_Shell increases!")]
    [InlineData(typeof(Score_D), typeof(Timer), 3, false, 0, 2, 700, 700, 3, "")]
    [InlineData(typeof(Score_D), typeof(Timer_Light_nightfall), 5, false, 900, 4, 700, 900, 5, "Partner & D_Shell increases!")]
    public void ScoreIsLifeTimesTimeAndRecordsOnlyRise(Type type, Type clock, int stage, bool partnerLost,
        int high, int clears, int expected, int expectedHigh, int expectedClears, string unlock)
    {
        Host.Reset();
        // A 1:40.5 clock leaves 100 whole seconds. With the partner alive: (int)(7 × 1.2) = 8, and
        // 8 × 100 + 50 = 850. After the partner dies: 7 × 100 + 50 = 750. Score_D gives 7 × 100 =
        // 700. A stored high score of 5000 beats 850 and stays, and a clear count of 20 stays 20
        // after stage 15.
        PlayerPrefs.SetInt("highScore" + stage, high);
        PlayerPrefs.SetInt("CLEARNo", clears);
        Component score = null;
        Host.Build(() =>
        {
            var player = Wire(new GameObject("Player1").AddComponent<PlayerHealth>(), "life", 7);
            var timer = TimerTests.Clock(clock, 1, 40.5f, player.gameObject);
            score = Wire(new GameObject("Score", typeof(AudioSource)).AddComponent(type),
                "Player", player.gameObject, "Timer", timer.gameObject, "StageNo", stage, "StagePoint", 50);
        });
        Host.Frame();
        // The partner's death is sent before the boss's, so the score is worked out without the
        // 1.2 bonus.
        if (partnerLost) score.SendMessage("PartnerDeadMessage");

        score.SendMessage("BOSSDeadMessage", 0);

        // The fields are read by reflection because the score type varies between rows. They must
        // be public for GetField with no flags to find them.
        Func<string, object> field = name => type.GetField(name).GetValue(score);
        Assert.Equal(expected.ToString(), ((Text)field("scoreText")).text);
        Assert.Equal(expectedHigh.ToString(), ((Text)field("highScoreText")).text);
        Assert.Equal(unlock, ((Text)field("ShellText")).text);
        // The panel is checked only on rows that expect an unlock text.
        if (unlock != "") Assert.True(((GameObject)field("Panel")).activeSelf);
        Assert.Equal(expectedHigh, PlayerPrefs.GetInt("highScore" + stage));
        Assert.Equal(expectedClears, PlayerPrefs.GetInt("CLEARNo"));
        Assert.Empty(Host.Errors);
    }

    // Every cannon fires backwards on its interval (M and M2 after their delay: two shells 20 apart,
    // one with smoke); BOSSShell_D fires 0.7 s sooner after DestroyBOSS_T's HalfDeadMessage and its
    // shells last ShellDestroy seconds.
    [Theory]
    [InlineData(typeof(BOSSShell_D), 1f, 1)]
    [InlineData(typeof(BOSSShell_M), 2f, 2)]
    [InlineData(typeof(BOSSShell_M2), 2f, 1)]
    public void CannonsFireBackwardsOnTheirIntervals(Type type, float first, int shells)
    {
        Host.Reset();
        // All three cannon types get the same pairs; any a type lacks are skipped by Wire.
        var cannon = Wire(new GameObject("Cannon", typeof(AudioSource)).AddComponent(type), "enemyShellPrefab",
            Prefab("EShell", typeof(Rigidbody)), "SmokePrefab", Prefab("Smoke"), "shotSpeed", 1000f, "timeOut", 1f, "Shotttime", 2f, "ShellDestroy", 1.5f);

        Assert.True(Host.RunUntil(() => GameObject.Find("EShell(Clone)") != null, first + 0.1f));
        // The shot lands within 0.04 s after the expected first time, so it is neither early nor
        // more than a couple of frames late.
        Assert.InRange(Time.time, first, first + 0.04f);
        GameObject shell = GameObject.Find("EShell(Clone)");
        // A negative z velocity means the shell flies backwards from the cannon's default facing.
        Assert.True(shell.GetComponent<Rigidbody>().velocity.z < 0f);
        Assert.Equal(shells, Count("EShell(Clone)"));
        Assert.Equal(type == typeof(BOSSShell_M2), GameObject.Find("Smoke(Clone)") != null);
        // The same number of new shells appears within 1.02 s, showing a one-second interval; the
        // earlier ones were renamed by the count before.
        Assert.True(Host.RunUntil(() => Count("EShell(Clone)") == shells, 1.02f));

        if (type == typeof(BOSSShell_D))
        {
            cannon.SendMessage("HalfDeadMessage");
            float sent = Time.time;
            // With a 1 s interval, firing 0.7 s sooner leaves about 0.3 s, hence the 0.28–0.34 s
            // window.
            Assert.True(Host.RunUntil(() => Count("EShell(Clone)") == 1, 0.34f));
            Assert.InRange(Time.time - sent, 0.28f, 0.34f);
            // The first shell came at about 1 s of play, and the time is now about 2.5 s, so it
            // has lived the 1.5 s ShellDestroy gives it.
            Host.Run(0.2f);
            Assert.True(shell == null);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PooledBulletLivesItsWholeLifetimeEachShot()
    {
        Host.Reset();
        BulletGenerator pool = null;
        Host.Build(() =>
        {
            var bullet = Prefab("Bullet", typeof(Rigidbody), typeof(AudioSource), typeof(BulletScript));
            Wire(bullet.GetComponent<BulletScript>(), "BULLET_LIFE_TIME", 1f);
            var muzzle = new GameObject("Muzzle").transform;
            muzzle.rotation = Quaternion.Euler(0f, 90f, 0f);
            // A muzzle turned 90° about y faces +x, so a shot at speed 50 shows x velocity above
            // 49. MAX_BULLETS 1 keeps a single pooled bullet under the generator, which stays
            // inactive until fired.
            pool = Wire(new GameObject("BulletGenerator").AddComponent<BulletGenerator>(), "pf_Bullet", bullet, "muzzle", muzzle, "speed", 50f, "MAX_BULLETS", 1);
            Wire(new GameObject("Cannon", typeof(AudioSource)).AddComponent<BOSSShell_Pool_D>(), "enemyShellPrefab",
                Prefab("EShell", typeof(Rigidbody)), "timeOut", 2f, "ShellDestroy", 1f, "sc_BulletGenerator", pool);
        });
        Host.Frame();
        GameObject shot = pool.transform.Find("Bullet(Clone)").gameObject;
        Assert.False(shot.activeSelf);

        // The same pooled object is fired twice. It is still out at 0.96 s and gone by 1.02 s each
        // round, so every reuse gets its full one-second life.
        for (int round = 0; round < 2; round++)
        {
            Assert.True(Host.RunUntil(() => shot.activeSelf, 2.1f));
            Assert.NotNull(GameObject.Find("EShell(Clone)"));
            Host.Run(0.96f);
            Assert.True(shot.activeSelf);
            Assert.True(shot.GetComponent<Rigidbody>().velocity.x > 49f);
            Host.Run(0.06f);
            Assert.False(shot.activeSelf);
        }
        Assert.Single(Host.Sounds, s => s == "cannon1");
        Assert.Empty(Host.Errors);
    }

    // The boss shells push what they hit along their facing; BOSSBullet_D goes once it hits the
    // player.
    [Theory]
    [InlineData(typeof(BOSSBullet_D), true)]
    [InlineData(typeof(BOSSBullet_Pool_D), false)]
    [InlineData(typeof(BOSSBullet_T), false)]
    public void BossShellsPushWhatTheyHit(Type type, bool spentOnPlayer)
    {
        Host.Reset();
        var bullet = Wire(new GameObject("Bullet", typeof(Rigidbody), typeof(AudioSource)).AddComponent(type), "force", 500f, "Fair2_time", 100f);
        // Turned to face +x, so each push shows up as positive x velocity on what it hits.
        bullet.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        var crate = new GameObject("Crate", typeof(Rigidbody)) { tag = "Object" };
        var player = new GameObject("Player1", typeof(Rigidbody)) { tag = "Player" };
        Host.Frame();

        Host.Collide(bullet.gameObject, crate);
        Host.Collide(bullet.gameObject, player);
        Host.Frame();

        Assert.True(crate.GetComponent<Rigidbody>().velocity.x > 0f && player.GetComponent<Rigidbody>().velocity.x > 0f);
        // Only BOSSBullet_D is destroyed by hitting the player; a destroyed script compares equal
        // to null.
        Assert.Equal(spentOnPlayer, bullet == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HomingShellFacesThePlayerThenFlies()
    {
        Host.Reset();
        var root = new GameObject("BOSSBullet");
        var shell = new GameObject("Shell", typeof(Rigidbody), typeof(AudioSource));
        shell.transform.SetParent(root.transform, false);
        Wire(shell.AddComponent<BOSSBullet_T>(), "shotSpeed", 100f, "Fair2_time", 1f, "BulletDestroy", 2f);
        var player = new GameObject("Player1") { tag = "Player" };
        player.transform.position = new Vector3(10f, 0f, 0f);
        Host.Frame();

        // With the player at (10, 0, 0), the trigger turns the parent to face +x.
        Host.Trigger(shell, player);
        Assert.True(Vector3.Distance(root.transform.forward, Vector3.right) < 0.01f);
        // The shell waits at rest until its 1 s Fair2_time, then flies toward +x. Two seconds
        // later it is destroyed, having played cannon2 only once.
        Host.Run(0.9f);
        Assert.Equal(Vector3.zero, shell.GetComponent<Rigidbody>().velocity);
        Host.Run(0.1f);
        Assert.True(shell.GetComponent<Rigidbody>().velocity.x > 0f);
        Assert.Contains("cannon2", Host.Sounds);
        Host.Run(2f);
        Assert.True(shell == null);
        Assert.Single(Host.Sounds, "cannon2");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BossTWaitsToLandThenHeadsOutAndFleesThePlayer()
    {
        Host.Reset();
        var boss = new GameObject("BOSS_T");
        var body = new GameObject("Body", typeof(NavMeshAgent));
        body.transform.SetParent(boss.transform, false);
        var goal = new GameObject("First_target");
        goal.transform.position = new Vector3(0f, 0f, 50f);
        body.AddComponent<Chase_BOSS_T>().First_target = goal;
        var player = new GameObject("Player1") { tag = "Player" };
        player.transform.position = new Vector3(-10f, 0f, 0f);
        NavMeshAgent agent = body.GetComponent<NavMeshAgent>();
        Host.Frame();
        // The agent stays off until the body touches the ground.
        Assert.False(agent.enabled);

        Host.Collide(body, new GameObject("Ground") { tag = "Ground" });
        Assert.True(agent.enabled);
        Assert.Equal(goal.transform.position, agent.destination);
        Host.Trigger(body, player);
        // The flee point is the body plus twice its offset from the player. With the body at the
        // origin and the player at (-10, 0, 0), it is (20, 0, 0), away from the player.
        Assert.Equal(body.transform.position * 3f - player.transform.position * 2f, agent.destination);
        Host.Trigger(body, player, Contact.Exit);
        Assert.Equal(goal.transform.position, agent.destination);
    }

    [Fact]
    public void ChargerRamsThePlayerAsAShellWhileItIsNear()
    {
        Host.Reset();
        var boss = new GameObject("BOSS", typeof(NavMeshAgent)) { tag = "Enemy" };
        var sensor = new GameObject("Sensor");
        sensor.transform.SetParent(boss.transform, false);
        Wire(sensor.AddComponent<BOSSChase_C_P_EX>(), "Parent", boss, "force", 500f, "effectPrefab", Prefab("Charge"));
        var player = new GameObject("Player1", typeof(Rigidbody)) { tag = "Player" };
        player.transform.position = new Vector3(0f, 0f, 20f);
        NavMeshAgent agent = boss.GetComponent<NavMeshAgent>();
        Host.Frame();

        Host.Trigger(sensor, player);
        // While the player is inside the sensor, the boss is tagged as a shell, heads for the
        // player at speed 300 and spawns the charge effect. A contact pushes the player along +z,
        // away from the boss.
        Assert.Equal("EnemyShell", boss.tag);
        Assert.Equal(player.transform.position, agent.destination);
        Assert.Equal(300f, agent.speed);
        Assert.NotNull(GameObject.Find("Charge(Clone)"));
        Host.Collide(sensor, player);
        Assert.True(player.GetComponent<Rigidbody>().velocity.z > 0f);

        // Leaving restores the Enemy tag and speed 5.
        Host.Trigger(sensor, player, Contact.Exit);
        Assert.Equal("Enemy", boss.tag);
        Assert.Equal(5f, agent.speed);
    }

    [Fact]
    public void BlastShellAndFireBoxesGoOffOnTime()
    {
        Host.Reset();
        GameObject blast = null;
        SetFireBox fire = null;
        Host.Build(() =>
        {
            blast = new GameObject("BlastShell", typeof(BoxCollider), typeof(Renderer), typeof(AudioSource));
            Wire(blast.AddComponent<BOSS_Bullet_B>(), "effectPrefab", Prefab("Blast"));
            fire = Wire(new GameObject("SetFireBox", typeof(AudioSource)).AddComponent<SetFireBox>(), "FireBox_wait", 2);
        });
        Host.Frame();
        Assert.False(fire.FireBox.activeSelf || fire.FireBox2.activeSelf);
        Assert.True(fire.BOSS_Chimney.activeSelf);

        // At 1.98 s the fire boxes are still off. One frame later all three are on with a single
        // "bon", which ties them to FireBox_wait 2. The chimney goes about half a second after.
        Host.Run(1.98f);
        Assert.False(fire.FireBox.activeSelf);
        Host.Frame();
        Assert.True(fire.FireBox.activeSelf && fire.FireBox1.activeSelf && fire.FireBox2.activeSelf);
        Assert.Equal(new[] { "bon" }, Host.Sounds);
        Host.Run(0.5f);
        Assert.False(fire.BOSS_Chimney.activeSelf);

        // The blast shell is still untagged at about 2.5 s of play. By about 3 s it is an
        // "EnemyShell" with a 5 × 5 × 5 collider, hidden, with its effect and "kaze" sound, and it
        // is destroyed within 2 more seconds.
        Assert.Equal("Untagged", blast.tag);
        Host.Run(0.54f);
        Assert.Equal("EnemyShell", blast.tag);
        Assert.Equal(new Vector3(5f, 5f, 5f), blast.GetComponent<BoxCollider>().size);
        Assert.False(blast.GetComponent<Renderer>().enabled);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        Assert.Equal("kaze", Host.Sounds.Last());
        Host.Run(2f);
        Assert.True(blast == null);
        Assert.Empty(Host.Errors);
    }
}
