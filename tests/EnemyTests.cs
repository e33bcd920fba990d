/*
 * Scene-level tests for the enemy scripts. Each test calls Host.Reset, builds a "Stage" scene
 * inside Host.Open from plain GameObjects and the scripts under test, and steps time with
 * Host.Frame, Host.Run or Host.RunUntil. It fakes contacts with Host.Trigger and Host.Collide,
 * then checks positions, NavMeshAgent destinations, spawned "(Clone)" objects and the clip names
 * recorded in Host.Sounds. Most tests end by asserting that Host.Errors is empty. Wire and Add set
 * fields and attach scripts by name, so a Theory row can name the script it exercises.
 */
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Enemies chase, aim, fire and appear on their triggers.
public class EnemyTests
{
    /// <summary>Sets a script's public field as the scene would; a field the script lacks is skipped.</summary>
    internal static void Wire(object script, string field, object value)
    {
        // GetField(string) only finds public fields, so a private field with the given name is
        // skipped as well. This lets one list of Wire calls serve scripts with different field
        // sets, as in ShootersFireOncePerTimeOut.
        script.GetType().GetField(field)?.SetValue(script, value);
    }

    /// <summary>
    /// Looks the type up by name in the assembly that defines Radar, so the string from an
    /// InlineData row must be a type's full name in that assembly.
    /// </summary>
    internal static Component Add(GameObject go, string script)
    {
        return go.AddComponent(typeof(Radar).Assembly.GetType(script));
    }

    /// <summary>
    /// The NavMeshAgent is passed to the GameObject constructor, so it already exists when T is
    /// added. The object is placed on the ground plane at (x, 0, z).
    /// </summary>
    static T Agent<T>(string name, float x, float z) where T : Component
    {
        var go = new GameObject(name, typeof(NavMeshAgent));
        go.transform.position = new Vector3(x, 0f, z);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the child's local transform at identity, so it
    /// sits on its parent's origin and faces the same way.
    /// </summary>
    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Runs frames until Time.time reaches t.</summary>
    static void At(float t) { Host.Frame((int)System.Math.Round((t - Time.time) / Host.FrameStep)); }

    /// <summary>
    /// Three enemies start hidden behind a Three_Trigger zone. Each rides a NavMeshAgent and has a
    /// turret holding a Radar, a muzzle and an EnemyShotShell gun. The test then follows Enemy1
    /// through chasing, aiming, firing and the shell's hit on the player.
    /// </summary>
    [Fact]
    public void EnemiesAppearOnTheirTriggerThenChaseAimAndFire()
    {
        Host.Reset();
        GameObject player = null;
        Three_Trigger zone = null;
        Host.Open("Stage", () =>
        {
            // The Rigidbody lets the knock-back from the shell be read at the end of the test.
            player = new GameObject("Player1", typeof(Rigidbody)) { tag = "Player" };
            // The gun clones this asset, so shells are found later by the default clone name
            // "EnemyShell(Clone)". The components added here are copied onto each clone by
            // Instantiate.
            var shell = Host.Asset<GameObject>("EnemyShell");
            shell.AddComponent<Rigidbody>();
            shell.AddComponent<AudioSource>();
            shell.AddComponent<EnemyBullet_NoBullet>().effectPrefab1 = Host.Asset<GameObject>("Explosion");
            zone = new GameObject("Zone", typeof(AudioSource)).AddComponent<Three_Trigger>();
            zone.Source = zone.GetComponent<AudioSource>();
            zone.Enemy_Sound = Host.Asset<AudioClip>("Enemy_Sound");
            // Enemy i stands at x = 10i - 10, giving x = -10, 0 and 10, all on the line z = 40.
            var enemies = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                enemies[i] = Agent<Chase_Prefab>("Enemy" + i, 10f * i - 10f, 40f).gameObject;
                var turret = Child("Turret", enemies[i].transform);
                // The Radar sits one level under the turret, which is the parent it turns when the
                // player is seen.
                Child("Radar", turret.transform).AddComponent<Radar>();
                turret.AddComponent<AudioSource>();
                var gun = turret.AddComponent<EnemyShotShell>();
                gun.enemyShellPrefab = shell;
                gun.muzzle = Child("Muzzle", turret.transform).transform;
                // With timeOut 2 the first shot comes about 2 s in. The test has already spent 1 s
                // chasing, so the later 1.5 s RunUntil window covers it.
                gun.shotSpeed = 1000f;
                gun.timeOut = 2f;
                gun.cannon2 = Host.Asset<AudioClip>("cannon2");
            }
            zone.Enemy1 = enemies[0];
            zone.Enemy2 = enemies[1];
            zone.Enemy3 = enemies[2];
        });
        // After one frame Enemy1 must be inactive even though it was created active, so the zone
        // hides its enemies on start.
        Host.Frame();
        GameObject enemy = zone.Enemy1;
        Assert.False(enemy.activeSelf);

        // Entering the zone shows all three enemies and plays Enemy_Sound exactly once.
        Host.Trigger(player, zone.gameObject);
        Assert.True(zone.Enemy1.activeSelf && zone.Enemy2.activeSelf && zone.Enemy3.activeSelf);
        Assert.Equal(new[] { "Enemy_Sound" }, Host.Sounds);
        // Enemy1 starts at (-10, 0, 40), so far = sqrt(10² + 40²) ≈ 41.2. After 1 s it must be
        // closer than about 38.2.
        float far = Vector3.Distance(enemy.transform.position, player.transform.position);
        Host.Run(1f);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < far - 3f);

        Transform turret = enemy.transform.Find("Turret");
        // A Stay contact on the Radar must swing the turret until its forward is within about 2.6°
        // of the player, since the cosine must exceed 0.999.
        Host.Trigger(player, turret.Find("Radar").gameObject, Contact.Stay);
        Vector3 toPlayer = (player.transform.position - turret.position).normalized;
        Assert.True(Vector3.Dot(turret.forward, toPlayer) > 0.999f);

        // Any enemy's shell matches the clone name here, and the search gives up after 1.5 s.
        Assert.True(Host.RunUntil(() => GameObject.Find("EnemyShell(Clone)") != null, 1.5f));
        GameObject fired = GameObject.Find("EnemyShell(Clone)");
        // The velocity is read one frame after the shell appears. It must point within about 26°
        // of the player (cosine > 0.9).
        Host.Frame();
        Assert.True(Vector3.Dot(fired.GetComponent<Rigidbody>().velocity.normalized, toPlayer) > 0.9f);
        Assert.Contains("cannon2", Host.Sounds);
        // By the next frame the hit must have destroyed the shell (Unity's overloaded == reports a
        // destroyed object as null). It must also push the player along toPlayer, away from the
        // turret, and spawn the explosion.
        Host.Collide(fired, player);
        Host.Frame();
        Assert.True(fired == null);
        Assert.True(Vector3.Dot(player.GetComponent<Rigidbody>().velocity, toPlayer) > 0f);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Chase_InOut steers on both enter and exit, Chase_Jump waits for its first landing, and
    /// Chase_Enemy_T flees the player or heads home.
    /// </summary>
    [Fact]
    public void TriggerChasersSteerByThePlayer()
    {
        Host.Reset();
        GameObject player = null, ground = null, home = null;
        Chase_InOut inOut = null;
        Chase_Jump jump = null;
        Chase_Enemy_T flee = null;
        Host.Open("Stage", () =>
        {
            player = new GameObject("Player1") { tag = "Player" };
            player.transform.position = new Vector3(3f, 0f, 3f);
            ground = new GameObject("Ground") { tag = "Ground" };
            home = new GameObject("Home");
            home.transform.position = new Vector3(0f, 0f, 50f);
            inOut = Agent<Chase_InOut>("InOut", 10f, 0f);
            jump = Agent<Chase_Jump>("Jump", -10f, 0f);
            var truck = new GameObject("Truck", typeof(NavMeshAgent));
            truck.transform.position = new Vector3(0f, 0f, 20f);
            flee = Child("Sensor", truck.transform).AddComponent<Chase_Enemy_T>();
            flee.First_target = home;
        });
        Host.Frame();
        NavMeshAgent a = inOut.GetComponent<NavMeshAgent>(), j = jump.GetComponent<NavMeshAgent>();
        // Chase_Enemy_T sits on a child "Sensor" yet steers its parent truck's agent, so the agent
        // is read from the parent.
        NavMeshAgent t = flee.transform.parent.GetComponent<NavMeshAgent>();

        Host.Trigger(player, inOut.gameObject);
        // On enter, the destination is the player's position at that moment, (3, 0, 3).
        Assert.Equal(player.transform.position, a.destination);
        // The player moves before the exit contact, and the exit must retarget to the new spot (6,
        // 0, -4).
        player.transform.position = new Vector3(6f, 0f, -4f);
        Host.Trigger(player, inOut.gameObject, Contact.Exit);
        Assert.Equal(player.transform.position, a.destination);

        // In the air the jumper ignores the player; the first landing wakes its agent.
        Host.Trigger(player, jump.gameObject);
        Assert.False(j.enabled);
        Assert.NotEqual(player.transform.position, j.destination);
        // A collision with the "Ground"-tagged object counts as the landing. Only after it does
        // the same trigger enable the agent and set its destination.
        Host.Collide(jump.gameObject, ground);
        Host.Trigger(player, jump.gameObject);
        Assert.True(j.enabled);
        Assert.Equal(player.transform.position, j.destination);

        // The truck flees twice as far again from the player, and goes home when the player leaves.
        Vector3 p = flee.transform.position;
        Host.Trigger(player, flee.gameObject);
        // The sensor is at the truck's (0, 0, 20) and the player at (6, 0, -4). That gives (0, 0,
        // 60) - (12, 0, -8) = (-12, 0, 68), which equals p + 2(p - player).
        Assert.Equal(p * 3f - player.transform.position * 2f, t.destination);
        Host.Trigger(player, flee.gameObject, Contact.Exit);
        // On exit the destination becomes First_target's position, (0, 0, 50).
        Assert.Equal(home.transform.position, t.destination);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Four trackers follow moving targets: Chase_Prefab with nothing wired, EnemyChase_O with two
    /// targets, Follow_Car with an offset and Follow_Horse, which closes in over time.
    /// </summary>
    [Fact]
    public void TrackersKeepToTheirMovingTargets()
    {
        Host.Reset();
        GameObject player = null, t1 = null, t2 = null;
        Chase_Prefab hunter = null;
        EnemyChase_O escort = null;
        Follow_Car rider = null;
        Follow_Horse horse = null;
        Host.Open("Stage", () =>
        {
            player = new GameObject("Player1");
            t1 = new GameObject("Target1");
            t1.transform.position = new Vector3(20f, 0f, 0f);
            t2 = new GameObject("Target2");
            t2.transform.position = new Vector3(-20f, 0f, 0f);
            // Nothing is wired into the hunter, yet its destination must follow Player1 one frame
            // after the move.
            hunter = Agent<Chase_Prefab>("Hunter", 0f, 30f);
            escort = Agent<EnemyChase_O>("Escort", 0f, -30f);
            escort.target1 = t1;
            escort.target2 = t2;
            rider = new GameObject("Rider").AddComponent<Follow_Car>();
            rider.target = player.transform;
            horse = new GameObject("Horse").AddComponent<Follow_Horse>();
            horse.transform.position = new Vector3(0f, 0f, 10f);
            horse.m_target = player.transform;
        });
        Host.Frame();
        // The player moves after the first frame, so the next frame's checks show each script
        // tracking the new position rather than the start.
        player.transform.position = new Vector3(5f, 0f, 5f);
        // The horse is at (0, 0, 10) and the player at (5, 0, 5), so gap = sqrt(5² + 5²) ≈ 7.07.
        float gap = Vector3.Distance(horse.transform.position, player.transform.position);
        Host.Frame();
        Assert.Equal(player.transform.position, hunter.GetComponent<NavMeshAgent>().destination);
        // Before the message, Follow_Car holds the rider 7.5 above its target, at (5, 7.5, 5).
        Assert.Equal(player.transform.position + new Vector3(0f, 7.5f, 0f), rider.transform.position);
        Assert.Equal(t1.transform.position, escort.GetComponent<NavMeshAgent>().destination);

        // Object.Destroy takes effect at the end of the frame, so two frames pass before the
        // escort must be heading for Target2 at (-20, 0, 0).
        Object.Destroy(t1);
        Host.Frame(2);
        Assert.Equal(t2.transform.position, escort.GetComponent<NavMeshAgent>().destination);
        // The rider drops onto its car once the car reports it is dead.
        rider.SendMessage("EnemyDeadMessage");
        Host.Frame();
        // With the offset gone, the rider sits at (5, 0, 5).
        Assert.Equal(player.transform.position, rider.transform.position);
        Host.Run(1f);
        // Within 1 s the horse must close at least 10 % of the gap, ending nearer than about 6.36.
        Assert.True(Vector3.Distance(horse.transform.position, player.transform.position) < gap * 0.9f);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Patrols over five waypoints: Car_Chase loops three points, Train_Chase2 advances on each
    /// touch, PatnerChase_Ship releases soldiers, and Train_Chase rings and releases its own
    /// soldiers.
    /// </summary>
    [Fact]
    public void PatrolsRunTheirWaypoints()
    {
        Host.Reset();
        var points = new Transform[5];
        var soldiers = new GameObject[6];
        Car_Chase car = null;
        Train_Chase train = null;
        Train_Chase2 tram = null;
        PatnerChase_Ship boat = null;
        Host.Open("Stage", () =>
        {
            for (int i = 0; i < 5; i++)
            {
                // Point i is placed at (10i, 0, 10), from x = 0 up to x = 40.
                points[i] = new GameObject("DestPoint_" + i) { tag = "DestPoint" }.transform;
                points[i].position = new Vector3(10f * i, 0f, 10f);
            }
            for (int i = 0; i < 6; i++) soldiers[i] = new GameObject("Soldier" + i);
            car = Agent<Car_Chase>("Car", 0f, 0f);
            // The car only gets the first three points.
            car.points = new[] { points[0], points[1], points[2] };
            train = Agent<Train_Chase>("Train", 0f, -10f);
            // The raised speed lets the train reach the leg toward its fifth point inside
            // RunUntil's 3 s.
            train.GetComponent<NavMeshAgent>().speed = 50f;
            train.points = points;
            train.E_Soldier = soldiers[0];
            train.E_Soldier2 = soldiers[1];
            train.E_Soldier3 = soldiers[2];
            train.Source = train.gameObject.AddComponent<AudioSource>();
            train.Bell = Host.Asset<AudioClip>("Bell");
            tram = Agent<Train_Chase2>("Tram", 0f, 20f);
            tram.points = points;
            boat = Agent<PatnerChase_Ship>("Boat", 0f, 30f);
            boat.First_target = points[4].gameObject;
            boat.Soldier = soldiers[3];
            boat.Soldier2 = soldiers[4];
            boat.Soldier3 = soldiers[5];
        });
        Host.Frame();
        NavMeshAgent c = car.GetComponent<NavMeshAgent>(), m = tram.GetComponent<NavMeshAgent>();
        // Before any contact the car heads for points[0].
        Assert.Equal(points[0].position, c.destination);
        // Touching points 1, 2 and then 0 must leave the destination on the point just touched
        // each time, so the route wraps back to the start.
        foreach (int i in new[] { 1, 2, 0 })
        {
            Host.Trigger(car.gameObject, points[i].gameObject);
            Assert.Equal(points[i].position, c.destination);
        }

        Assert.Equal(points[0].position, m.destination);
        // Each touch moves the tram on to the next point in the array.
        Host.Trigger(tram.gameObject, points[0].gameObject);
        Assert.Equal(points[1].position, m.destination);
        Host.Trigger(tram.gameObject, points[1].gameObject);
        Assert.Equal(points[2].position, m.destination);

        // The boat heads for First_target (points[4]) with its soldiers hidden. Touching points[2]
        // shows all three soldiers at once.
        Assert.Equal(points[4].position, boat.GetComponent<NavMeshAgent>().destination);
        Assert.False(soldiers[3].activeSelf);
        Host.Trigger(boat.gameObject, points[2].gameObject);
        Assert.True(soldiers[3].activeSelf && soldiers[4].activeSelf && soldiers[5].activeSelf);

        // The train rings and lets its soldiers out when it heads for its fifth point.
        Assert.False(soldiers[0].activeSelf);
        // The test waits up to 3 s for the train to release its soldiers, then checks that it
        // targets points[4] and has rung Bell once.
        Assert.True(Host.RunUntil(() => soldiers[0].activeSelf, 3f));
        Assert.True(soldiers[1].activeSelf && soldiers[2].activeSelf);
        Assert.Equal(points[4].position, train.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(new[] { "Bell" }, Host.Sounds);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each row gives the radar script, the watched object's name and tag, the contact phase that
    /// must react, and whether the tank at the root turns as well as the turret.
    /// </summary>
    [Theory]
    [InlineData("Radar", "Player1", "Player", Contact.Stay, false)]
    [InlineData("Radar_BOSS", "Player1", "Player", Contact.Stay, false)]
    [InlineData("Radar_Cloud", "Player1", "Player", Contact.Stay, false)]
    [InlineData("Radar_Enter", "Player1", "Player", Contact.Enter, true)]
    [InlineData("Radar_Prefab", "Player1", "Untagged", Contact.Stay, true)]
    [InlineData("Radar_Target", "Jeep", "Untagged", Contact.Exit, true)]
    [InlineData("Radar_O", "Rock", "Object", Contact.Stay, true)]
    [InlineData("Radar_O_InOut", "Rock", "Object", Contact.Exit, true)]
    [InlineData("SpearRadar", "BOSS_C", "Untagged", Contact.Enter, true)]
    public void RadarsTurnTowardWhatTheyWatch(string script, string name, string tag, Contact phase, bool turnsRoot)
    {
        Host.Reset();
        GameObject watched = null, decoy = null, tank = null, radar = null;
        Host.Open("Stage", () =>
        {
            // The watched object sits on +X and the decoy on -X of a tank at the origin, so
            // "facing the target" means forward ≈ Vector3.right.
            watched = new GameObject(name) { tag = tag };
            watched.transform.position = new Vector3(10f, 0f, 0f);
            decoy = new GameObject("Decoy");
            decoy.transform.position = new Vector3(-10f, 0f, 0f);
            tank = new GameObject("Tank");
            radar = Child("Radar", Child("Turret", tank.transform).transform);
            var s = Add(radar, script);
            // Every public field of the script gets the watched object: its Transform where the
            // field is typed Transform, and the GameObject otherwise. This serves radars wired to
            // a target and radars that match by name or tag alike.
            foreach (var f in s.GetType().GetFields())
                f.SetValue(s, f.FieldType == typeof(Transform) ? (object)watched.transform : watched);
        });
        Host.Frame();
        Transform turret = radar.transform.parent;

        // The decoy gets the same contact first and the turret must stay on +Z, so each radar must
        // tell the watched object apart from others.
        Host.Trigger(decoy, radar, phase);
        Assert.Equal(Vector3.forward, turret.forward);
        Host.Trigger(watched, radar, phase);
        Assert.True(Vector3.Dot(turret.forward, Vector3.right) > 0.999f);
        // When turnsRoot is false the tank must keep its starting +Z facing.
        Assert.Equal(turnsRoot, Vector3.Dot(tank.transform.forward, Vector3.right) > 0.999f);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Three shooter scripts are checked: the first shot comes after one timeOut, the next after
    /// another, and each shell is destroyed after DestroyTime. The flag says whether the script
    /// also pushes the gun and plays its sound.
    /// </summary>
    [Theory]
    [InlineData("EnemyShotShell", true)]
    [InlineData("SoldierShotShell", true)]
    [InlineData("EnemyShotShell_NoBullet", false)]
    public void ShootersFireOncePerTimeOut(string script, bool pushesAndSounds)
    {
        Host.Reset();
        Host.Open("Stage", () =>
        {
            var shell = Host.Asset<GameObject>("Shell");
            shell.AddComponent<Rigidbody>();
            var gun = new GameObject("Gun", typeof(AudioSource));
            var s = Add(gun, script);
            // A script without a given field ignores that Wire call. The shell therefore reaches
            // the gun through enemyShellPrefab or SoldierPrefab, and the clip through cannon2 or
            // cannon.
            Wire(s, "enemyShellPrefab", shell);
            Wire(s, "SoldierPrefab", shell);
            Wire(s, "muzzle", Child("Muzzle", gun.transform).transform);
            Wire(s, "shotSpeed", 500f);
            Wire(s, "timeOut", 1f);
            Wire(s, "DestroyTime", 1.5f);
            Wire(s, "cannon2", Host.Asset<AudioClip>("cannon"));
            Wire(s, "cannon", Host.Asset<AudioClip>("cannon"));
        });
        Host.Frame();
        // With timeOut 1 there is no shell at 0.9 s, but there must be one by 1.02 s.
        Host.Run(0.9f);
        Assert.Null(GameObject.Find("Shell(Clone)"));
        Host.Run(0.12f);
        GameObject fired = GameObject.Find("Shell(Clone)");
        Assert.NotNull(fired);
        // The push goes out of the gun's back.
        Assert.Equal(pushesAndSounds, fired.GetComponent<Rigidbody>().velocity.z < 0f);
        // NoBullet gives no push and no sound, so Host.Sounds stays empty for it.
        Assert.Equal(pushesAndSounds ? new[] { "cannon" } : new string[0], Host.Sounds);
        // Renaming the first shell means the next Find can only see a newer one, which proves a
        // second shot by 2.12 s.
        fired.name = "Seen";
        Host.Run(1.1f);
        Assert.NotNull(GameObject.Find("Shell(Clone)"));
        // At 2.62 s the first shell, fired near 1 s, is past its DestroyTime of 1.5 s and must be
        // gone.
        Host.Run(0.5f);
        Assert.True(fired == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// EnemyShotShell_BOSS_C only fires while the player is inside its trigger. After
    /// HorseDeadMessage its interval drops from timeOut 4 to about 1 s.
    /// </summary>
    [Fact]
    public void BossCannonFiresOnlyWithThePlayerNearAndFasterOnceTheHorseFalls()
    {
        Host.Reset();
        GameObject player = null;
        EnemyShotShell_BOSS_C cannon = null;
        Host.Open("Stage", () =>
        {
            player = new GameObject("Player1") { tag = "Player" };
            cannon = new GameObject("Cannon").AddComponent<EnemyShotShell_BOSS_C>();
            cannon.enemyShellPrefab = Host.Asset<GameObject>("BossShell");
            cannon.muzzle = cannon.transform;
            cannon.timeOut = 4f;
            cannon.DestroyTime = 10f;
        });
        Host.Frame();
        // Five seconds pass without the player and no shell appears, even though timeOut 4 has
        // elapsed.
        Host.Run(5f);
        Assert.Null(GameObject.Find("BossShell(Clone)"));

        // The timer ran on meanwhile, so the player coming near draws a shot at once.
        Host.Trigger(player, cannon.gameObject);
        Host.Frame();
        GameObject first = GameObject.Find("BossShell(Clone)");
        Assert.NotNull(first);
        first.name = "Seen";
        // The message arrives and then the player leaves. Two seconds without the player give no
        // shot.
        cannon.SendMessage("HorseDeadMessage");
        Host.Trigger(player, cannon.gameObject, Contact.Exit);
        Host.Run(2f);
        Assert.Null(GameObject.Find("BossShell(Clone)"));
        // Re-entering draws a shot at once again. After that there is none by 0.9 s but one within
        // the next 0.2 s, so the interval is now about 1 s.
        Host.Trigger(player, cannon.gameObject);
        Host.Frame();
        GameObject.Find("BossShell(Clone)").name = "Seen";
        Host.Run(0.9f);
        Assert.Null(GameObject.Find("BossShell(Clone)"));
        Assert.True(Host.RunUntil(() => GameObject.Find("BossShell(Clone)") != null, 0.2f));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each row gives the fuse from launch to blast, how long the blast keeps the "EnemyShell" tag,
    /// and the shell's life after the blast.
    /// </summary>
    [Theory]
    [InlineData("EHeri_Shell_B", 1f, 1f, 1f)]
    [InlineData("EShip_Shell_B", 1f, 0.5f, 1.5f)]
    [InlineData("Shell_B_E", 2f, 0.5f, 1.5f)]
    public void EnemyShellsBlastOnTheirFuse(string script, float fuse, float blasting, float life)
    {
        Host.Reset();
        GameObject shell = null;
        Host.Open("Stage", () =>
        {
            shell = new GameObject("EnemyShell", typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider), typeof(MeshRenderer));
            var s = Add(shell, script);
            Wire(s, "speed", 30f);
            Wire(s, "Bomber_size", 6f);
            Wire(s, "effectPrefab", Host.Asset<GameObject>("Blast"));
            Wire(s, "kaze", Host.Asset<AudioClip>("kaze"));
            Wire(s, "ECylinder1", new GameObject("ECylinder1", typeof(MeshRenderer)));
            Wire(s, "ECylinder2", new GameObject("ECylinder2", typeof(MeshRenderer)));
        });
        Host.Frame();
        // By the first frame the shell flies along +Z at its speed of 30.
        Assert.Equal(new Vector3(0f, 0f, 30f), shell.GetComponent<Rigidbody>().velocity);
        // The fuse starts the frame after launch.
        float blast = Time.time + Host.FrameStep + fuse;
        // Just before the blast the shell is still untagged. At the blast it becomes "EnemyShell",
        // its BoxCollider grows to Bomber_size (6 per axis) and "kaze" plays.
        At(blast - 0.02f);
        Assert.Equal("Untagged", shell.tag);
        At(blast);
        Assert.Equal("EnemyShell", shell.tag);
        Assert.Equal(new Vector3(6f, 6f, 6f), shell.GetComponent<BoxCollider>().size);
        Assert.Contains("kaze", Host.Sounds);
        At(blast + blasting - 0.02f);
        Assert.Equal("EnemyShell", shell.tag);
        At(blast + life - 0.02f);
        Assert.True(shell != null);
        // For EShip_Shell_B and Shell_B_E the tag lasts 0.5 s but the object lives 1.5 s, so the
        // tag is dropped before the end. For EHeri_Shell_B both are 1 s, so the tag stays until
        // the object is destroyed.
        Assert.Equal(blasting < life ? "Untagged" : "EnemyShell", shell.tag);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        At(blast + life);
        Assert.True(shell == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// EnemyBullet_Fire flies at 200 and stops on any hit except another "Fire_Arrow(E)".
    /// BomberEffect_E grows its collider on each hit and blasts once its objectHP is worn down.
    /// </summary>
    [Fact]
    public void ArrowsStopOnWhatTheyHitAndMinesBlastWhenWornDown()
    {
        Host.Reset();
        GameObject arrow = null, twin = null, crate = null;
        BomberEffect_E mine = null;
        Host.Open("Stage", () =>
        {
            arrow = new GameObject("Fire_Arrow(E)", typeof(Rigidbody), typeof(AudioSource));
            arrow.AddComponent<EnemyBullet_Fire>().effectPrefab = Host.Asset<GameObject>("Fire");
            twin = new GameObject("Fire_Arrow(E)", typeof(Rigidbody));
            crate = new GameObject("Crate", typeof(Rigidbody));
            mine = new GameObject("Mine", typeof(AudioSource), typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<BomberEffect_E>();
            mine.objectHP = 2;
            mine.effectPrefab = Host.Asset<GameObject>("Flash");
            mine.bomber = Host.Asset<AudioClip>("bomber");
        });
        Host.Frame();
        Rigidbody flight = arrow.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0f, 0f, 200f), flight.velocity);
        // A hit on an object with the arrow's own name leaves it flying. The crate hit stops it,
        // pushes the crate along +Z and spawns the fire effect.
        Host.Collide(arrow, twin);
        Assert.Equal(new Vector3(0f, 0f, 200f), flight.velocity);
        Host.Collide(arrow, crate);
        Assert.Equal(Vector3.zero, flight.velocity);
        Assert.True(crate.GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.NotNull(GameObject.Find("Fire(Clone)"));

        // With objectHP 2, the first two hits only resize the collider, to 1 and then 3 per axis.
        // The third hit plays "bomber" once.
        Host.Collide(mine.gameObject, crate);
        Assert.Equal(new Vector3(1f, 1f, 1f), mine.GetComponent<BoxCollider>().size);
        Host.Collide(mine.gameObject, crate);
        Assert.Equal(new Vector3(3f, 3f, 3f), mine.GetComponent<BoxCollider>().size);
        Host.Collide(mine.gameObject, crate);
        Assert.Single(Host.Sounds, "bomber");
        // The blast keeps the "EnemyShell" tag for under 0.1 s, then hides the renderer and spawns
        // the flash. The mine is gone by 0.6 s.
        Host.Frame();
        Assert.Equal("EnemyShell", mine.tag);
        Host.Run(0.1f);
        Assert.Equal("Untagged", mine.tag);
        Assert.False(mine.GetComponent<Renderer>().enabled);
        Assert.NotNull(GameObject.Find("Flash(Clone)"));
        Host.Run(0.5f);
        Assert.True(mine == null);
        // The arrow is gone about 1 s after the test's first frame.
        Host.Run(0.4f);
        Assert.True(arrow == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each of the three zones reacts only to the "Player"-tagged object. A second entry repeats
    /// only the swap zone's sound.
    /// </summary>
    [Fact]
    public void TriggersBringInTheirEnemiesForThePlayerOnly()
    {
        Host.Reset();
        GameObject player = null, partner = null, ship = null, mortar = null;
        Three_Trigger three = null;
        Enemy_Trigger_M swap = null;
        Ship_Trigger boss = null;
        Host.Open("Stage", () =>
        {
            player = new GameObject("Player1") { tag = "Player" };
            partner = new GameObject("Partner");
            // One AudioSource serves all three zones, so Host.Sounds lists their clips in trigger
            // order.
            var source = new GameObject("Speaker").AddComponent<AudioSource>();
            three = new GameObject("ThreeZone").AddComponent<Three_Trigger>();
            three.Enemy1 = new GameObject("E1");
            three.Enemy2 = new GameObject("E2");
            three.Enemy3 = new GameObject("E3");
            three.Source = source;
            three.Enemy_Sound = Host.Asset<AudioClip>("Three");
            swap = new GameObject("SwapZone").AddComponent<Enemy_Trigger_M>();
            swap.Enemy_In = new GameObject("In");
            swap.Enemy_Out = new GameObject("Out");
            swap.Source = source;
            swap.Enemy_Sound = Host.Asset<AudioClip>("Swap");
            boss = new GameObject("ShipZone").AddComponent<Ship_Trigger>();
            boss.Source = source;
            boss.Enemy_Sound = Host.Asset<AudioClip>("Boss");
            ship = boss.Enemy = new GameObject("BossShip", typeof(AudioSource));
            var md = ship.AddComponent<EnemyShotShell_MD>();
            md.shotSpeed = 500f;
            md.cannon_tank = Host.Asset<AudioClip>("cannon_tank");
            mortar = md.enemy1 = new GameObject("Mortar", typeof(Rigidbody));
            // The mortar starts hidden and is shown by the boss ship's opening shot.
            mortar.SetActive(false);
        });
        Host.Frame();
        var zones = new GameObject[] { three.gameObject, swap.gameObject, boss.gameObject };
        // The untagged partner changes nothing: the enemies stay hidden, Enemy_Out stays shown and
        // no clip plays.
        foreach (var z in zones) Host.Trigger(partner, z);
        Assert.False(three.Enemy1.activeSelf || swap.Enemy_In.activeSelf || ship.activeSelf);
        Assert.True(swap.Enemy_Out.activeSelf);
        Assert.Empty(Host.Sounds);

        foreach (var z in zones) Host.Trigger(player, z);
        Assert.True(three.Enemy1.activeSelf && three.Enemy2.activeSelf && three.Enemy3.activeSelf);
        Assert.True(swap.Enemy_In.activeSelf && ship.activeSelf);
        Assert.False(swap.Enemy_Out.activeSelf);
        // The boss ship opens with a shot of its mortar.
        Host.Frame();
        Assert.True(mortar.activeSelf);
        // The mortar must be active and moving along +Z at (0, 0, 10).
        Assert.Equal(new Vector3(0f, 0f, 10f), mortar.GetComponent<Rigidbody>().velocity);

        // On the second entry only the swap zone plays again, so the list ends with one more
        // "Swap".
        foreach (var z in zones) Host.Trigger(player, z);
        Assert.Equal(new[] { "Three", "Swap", "Boss", "cannon_tank", "Swap" }, Host.Sounds);
        Assert.Empty(Host.Errors);
    }
}
