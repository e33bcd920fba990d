/*
 * Sets up a two-player VS match by hand and checks firing, damage, partner AI and the end of the
 * match. Build opens the VS scene with two player tanks on layers 8 and 9, facing each other 100
 * apart along z. It adds a partner for each side, four HP bars, two follow cameras, two reticles
 * and the winner labels, then steps one frame. Match keeps the pieces the tests read. Sides are
 * told apart by tag: Player and Shell for side one, Enemy and EnemyShell for side two.
 * NoErrorsButFollow1P replaces an empty-errors check.
 */
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The VS match.
public class VSTests
{
    /// <summary>
    /// Handles into the built scene. Units, Bars and Bodies share one index order: player 1, player
    /// 2, partner 1, partner 2.
    /// </summary>
    class Match
    {
        public GameObject P1, P2, Partner1, Partner2, Radar1, Radar2, Win1, Win2, Cam1, Tag2;
        public GameObject[] Units, Bodies;
        public Slider[] Bars;
        public Image Aim1, Aim2;
        public AudioSource Cannon1, Cannon2;
    }

    internal static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float z = 0f)
    {
        var go = new GameObject(name) { tag = tag };
        // The position is set after parenting and assigns the world position, so (x,0,z) holds
        // whether or not a parent is given.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, 0f, z);
        return go;
    }

    static GameObject Tank(string name, string tag, float x, float z)
    {
        var go = Make(name, null, tag, x, z);
        // Tanks at positive z are turned 180° so both sides face each other, which makes player
        // 2's shells travel toward -z.
        if (z > 0f) go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        go.AddComponent<Rigidbody>();
        go.AddComponent<AudioSource>();
        go.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 10f);
        return go;
    }

    static GameObject Part(GameObject parent, string name) { var go = Make(name, parent); go.AddComponent<Renderer>(); return go; }

    /// <summary>
    /// A maximum of 100 makes bar values percentages of the unit's life or HP.
    /// </summary>
    static Slider Bar(string name) { var s = Make(name).AddComponent<Slider>(); s.maxValue = 100f; return s; }

    static GameObject Shell(string name, string tag)
    {
        var shell = Host.Asset<GameObject>(name);
        shell.tag = tag;
        shell.AddComponent<Rigidbody>();
        // Each player shell carries its side's tag and an AutoDestroyer_VS with a 1 s delay. The
        // first test waits up to 1 s for shell1 to vanish.
        shell.AddComponent<AutoDestroyer_VS>().delay = 1f;
        return shell;
    }

    /// <summary>
    /// A child Cannon object holds both the firing component and an AudioSource. The source is
    /// handed out so tests can count its plays with Host.Played.
    /// </summary>
    static T Cannon<T>(GameObject partner, out AudioSource source) where T : Component
    {
        var cannon = Make("Cannon", partner);
        source = cannon.AddComponent<AudioSource>();
        return cannon.AddComponent<T>();
    }

    /// <summary>The VS scene: the winner labels, the two tanks, their partners, HP bars, reticles
    /// and cameras, run for one frame.</summary>
    static Match Build()
    {
        var m = new Match();
        Host.Open("VS", () =>
        {
            var fx = Host.Asset<GameObject>("Effect");
            var clip = Host.Asset<AudioClip>("kan");
            var partnerShell = Host.Asset<GameObject>("PartnerShell");
            partnerShell.AddComponent<Rigidbody>();
            // WinLabel comes first, so its Start runs before the players'.
            m.Win1 = Make("Winner1");
            m.Win2 = Make("Winner2");
            var win = Make("WinLabel").AddComponent<WinLabel>();
            win.winnerLabel1 = m.Win1;
            win.winnerLabel2 = m.Win2;

            m.P1 = win.Player1_VS = Tank("Player_1", "Player", 0f, 0f);
            // Layer 8 marks player 1 and layer 9 marks player 2. Each reticle's mask below targets
            // the opposing player's layer.
            m.P1.layer = 8;
            m.P1.AddComponent<PlayerController_VS>().Player1_VS = m.P1;
            var h1 = m.P1.AddComponent<PlayerHealth_VS>();
            h1.life = 3;
            h1.Player1_VS = m.P1.transform;
            h1.WinLabel1 = m.Win1;
            h1.Gun = Part(m.P1, "Gun");
            h1.effectPrefab1 = h1.effectPrefab2 = fx;
            h1.kan = h1.bomb1 = clip;
            var s1 = m.P1.AddComponent<PlayerShotShel_VS>();
            s1.Player1_VS = m.P1.transform;
            s1.shotSpeed = 1000f;
            s1.attackInterval = 0.5f;
            s1.bulletPrefab = Shell("Shell1", "Shell");

            m.P2 = win.Player2_VS = Tank("Player2", "Enemy", 0f, 100f);
            m.P2.layer = 9;
            m.P2.AddComponent<PlayerController_VS2>().Player2_VS = m.P2;
            var h2 = m.P2.AddComponent<PlayerHealth_VS2>();
            h2.life = 3;
            h2.Player2_VS = m.P2.transform;
            h2.WinLabel2 = m.Win2;
            h2.Gun = Part(m.P2, "Gun");
            h2.effectPrefab1 = h2.effectPrefab2 = fx;
            h2.kan = h2.bomb1 = clip;
            var s2 = m.P2.AddComponent<PlayerShotShel_VS2>();
            s2.Player2_VS = m.P2.transform;
            s2.shotSpeed = 1000f;
            s2.attackInterval = 0.5f;
            s2.bulletPrefab = Shell("Shell2", "EnemyShell");

            m.Partner1 = Tank("Partner1", "Player", 30f, 0f);
            var d1 = m.Partner1.AddComponent<DestroyPartner>();
            d1.objectHP = 2;
            d1.Source = m.Partner1.GetComponent<AudioSource>();
            d1.TankBody = Part(m.Partner1, "Body");
            d1.TurretBody = Part(m.Partner1, "Turret");
            d1.Gun = Part(m.Partner1, "Gun");
            d1.effectPrefab = d1.effectPrefab2 = fx;
            m.Partner2 = Tank("Partner2", "Enemy", 60f, 100f);
            var d2 = m.Partner2.AddComponent<DestroyPartner2>();
            d2.objectHP = 2;
            d2.Source = m.Partner2.GetComponent<AudioSource>();
            d2.TankBody = Part(m.Partner2, "Body");
            d2.TurretBody = Part(m.Partner2, "Turret");
            d2.Gun = Part(m.Partner2, "Gun");
            d2.effectPrefab = d2.effectPrefab2 = fx;
            d2.bomb2 = Host.Asset<AudioClip>("bomb2");

            var chase = m.Partner1.AddComponent<PatnerChase_VS>();
            m.Partner1.AddComponent<NavMeshAgent>();
            m.Radar1 = Make("Radar", m.Partner1);
            var radar1 = m.Radar1.AddComponent<PartnerRadar_VS>();
            // Partner 1's chase and radar get the same two targets: partner 2 as target1 and
            // player 2 as target2.
            chase.target1 = radar1.target1 = m.Partner2;
            chase.target2 = radar1.target2 = m.P2;
            m.Radar2 = Make("Radar", m.Partner2);
            m.Radar2.AddComponent<PartnerRadar_VS2>();
            var c1 = Cannon<PartnerShotShell_VS>(m.Partner1, out m.Cannon1);
            c1.muzzle = c1.transform;
            c1.timeOut = 0.5f;
            c1.ShellPrefab = partnerShell;
            var c2 = Cannon<PartnerShotShell_VS2>(m.Partner2, out m.Cannon2);
            c2.muzzle = c2.transform;
            c2.timeOut = 0.5f;
            c2.ShellPrefab = partnerShell;

            // The bars are made in Units order so Bars[i] belongs to Units[i].
            m.Bars = new[] { Bar("P1HP"), Bar("P2HP"), Bar("Partner1HP"), Bar("Partner2HP") };
            var hud = Make("HUD");
            var hp1 = hud.AddComponent<Player_VSHP>();
            hp1.Player = m.P1;
            hp1.PSlider = m.Bars[0].gameObject;
            var hp2 = hud.AddComponent<Player_VSHP2>();
            hp2.Player2 = m.P2;
            hp2.BSlider = m.Bars[1].gameObject;
            var hp3 = hud.AddComponent<Partner_VSHP>();
            hp3.Partner = m.Partner1;
            hp3.PaSlider = m.Bars[2].gameObject;
            var hp4 = hud.AddComponent<Partner_VSHP2>();
            hp4.Partner2 = m.Partner2;
            hp4.PaSlider = m.Bars[3].gameObject;

            // Camera1 starts 40 behind player 1 on z. Camera2 sits at z 140, 40 past player 2 on
            // the side it faces away from.
            m.Cam1 = Make("Camera1", null, "MainCamera", 0f, -40f);
            var cam = m.Cam1.AddComponent<Camera>();
            var follow1 = m.Cam1.AddComponent<ChaseCamera_XZ_VS>();
            follow1.Player1 = m.P1;
            follow1.Player2 = m.P2;
            var follow2 = Make("Camera2", null, "Untagged", 0f, 140f).AddComponent<ChaseCamera_XZ_VS2>();
            follow2.Player1 = m.P1;
            follow2.Player2 = m.P2;
            var aim1 = new GameObject("Aim1", typeof(RectTransform)).AddComponent<AimImage_VS>();
            aim1.Player = m.P1.transform;
            // 1 << 9 selects player 2's layer for player 1's reticle. Aim2's 1 << 8 selects player
            // 1's layer.
            aim1.mask = 1 << 9;
            aim1.Camera_main = cam;
            aim1.AimImage = m.Aim1 = aim1.gameObject.AddComponent<Image>();
            var aim2 = new GameObject("Aim2", typeof(RectTransform)).AddComponent<AimImage_VS2>();
            aim2.Player2 = m.P2.transform;
            aim2.mask = 1 << 8;
            aim2.Camera_main = cam;
            aim2.AimImage = m.Aim2 = aim2.gameObject.AddComponent<Image>();
            m.Tag2 = Make("Tag2");
            // Follow_2P should keep Tag2 10 above player 2, as the first test asserts.
            m.Tag2.AddComponent<Follow_2P>().offset = new Vector3(0f, 10f, 0f);
            m.Units = new[] { m.P1, m.P2, m.Partner1, m.Partner2 };
        });
        Host.Frame();
        // TankBody is not set by the builder, so the bodies are read only after the frame.
        m.Bodies = new[] { m.P1.GetComponent<PlayerHealth_VS>().TankBody, m.P2.GetComponent<PlayerHealth_VS2>().TankBody,
            m.Partner1.GetComponent<DestroyPartner>().TankBody, m.Partner2.GetComponent<DestroyPartner2>().TankBody };
        return m;
    }

    static bool Faces(GameObject a, GameObject b)
    {
        // True when b lies within about 2.6° of a's forward, because the cosine of 2.56° is 0.999.
        return Vector3.Dot(a.transform.forward, (b.transform.position - a.transform.position).normalized) > 0.999f;
    }

    // Player 1's turret (Turret_1N/1D) carries Follow_1P, which looks for the normal stages' touch
    // pad and PlayerController, absent here: its errors are the only ones allowed.
    static void NoErrorsButFollow1P()
    {
        Assert.All(Host.Errors, e => Assert.Contains("Follow_1P", e));
    }

    [Fact]
    public void TanksFromTheLoadoutFireAndTheFallenSideSendsBackToPlansVS()
    {
        Host.Reset();
        // Static loadout fields on Plans_VS choose the bodies and turrets. The test expects clones
        // of these bodies under each player after Build.
        Plans_VS.Player1_TankBody = Resources.Load("TankBody_1D") as GameObject;
        Plans_VS.Player1_Turret = Resources.Load("Turret_1D") as GameObject;
        Plans_VS.Player2_TankBody = Resources.Load("TankBody_2D") as GameObject;
        Plans_VS.Player2_Turret = Resources.Load("Turret_2D") as GameObject;
        Match m = Build();

        Assert.NotNull(m.P1.transform.Find("TankBody_1D(Clone)"));
        Assert.NotNull(m.P2.transform.Find("TankBody_2D(Clone)"));
        Assert.Equal(Color.red, m.Aim1.color);
        Assert.Equal(Color.red, m.Aim2.color);
        m.P2.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
        // Holding Return and Space together must produce a Shell1 clone within 1 s.
        Host.HoldKey(KeyCode.Return);
        Host.HoldKey(KeyCode.Space);
        Assert.True(Host.RunUntil(() => GameObject.Find("Shell1(Clone)") != null, 1f));
        Host.ReleaseKey(KeyCode.Return);
        Host.ReleaseKey(KeyCode.Space);
        GameObject shell1 = GameObject.Find("Shell1(Clone)"), shell2 = GameObject.Find("Shell2(Clone)");
        // Shells fly along their shooter's forward: +z for player 1 and -z for player 2.
        Assert.True(shell1.GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.True(shell2.GetComponent<Rigidbody>().velocity.z < 0f);
        Assert.True(m.Tag2.transform.position == m.P2.transform.position + new Vector3(0f, 10f, 0f));
        Assert.True(m.Cam1.transform.position == m.P1.transform.position + new Vector3(0f, 0f, -40f));

        Host.Collide(m.P2, shell1);
        Host.Frame();
        // One hit leaves player 2 with two of three lives. 100 × 2 / 3 in integer math gives 66.
        Assert.Equal(66f, m.Bars[1].value);
        Host.Collide(m.P2, shell1);
        Host.Collide(m.P2, shell1);
        float dead = Time.time;
        // Two more hits take the last life, and Win2 is showing right away while Win1 stays
        // hidden.
        Assert.True(m.Win2.activeSelf);
        Assert.False(m.Win1.activeSelf);
        Assert.True(Host.RunUntil(() => shell1 == null, 1f));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "PLANS_VS", 2.5f));
        // PLANS_VS loads 3 to 3.04 s after the last hit, and each of the three hits logs one
        // vibration of 500.
        Assert.InRange(Time.time - dead, 3f, 3.04f);
        Assert.Equal(new long[] { 500, 500, 500 }, Host.Vibrations);
        NoErrorsButFollow1P();
    }

    // Units: 0 player 1, 1 player 2, 2 partner 1, 3 partner 2. Players have 3 lives, partners 2 HP.
    [Theory]
    [InlineData(0, "EnemyShell", 0f, 1, 1)]
    [InlineData(0, "Shell", 0f, 0, 1)]
    [InlineData(0, "Enemy", 80f, 1, 0)]
    [InlineData(0, "Enemy", 40f, 0, 0)]
    [InlineData(1, "Shell", 0f, 1, 1)]
    [InlineData(1, "EnemyShell", 0f, 0, 1)]
    [InlineData(1, "Player", 80f, 1, 0)]
    [InlineData(2, "EnemyShell", 0f, 1, 0)]
    [InlineData(2, "Shell", 0f, 0, 0)]
    [InlineData(2, "Enemy", 120f, 1, 0)]
    [InlineData(2, "Enemy", 80f, 0, 0)]
    [InlineData(3, "Shell", 0f, 1, 0)]
    [InlineData(3, "EnemyShell", 0f, 0, 0)]
    [InlineData(3, "Player", 80f, 1, 0)]
    public void EachSideIsHurtOnlyByTheOtherSidesShellsAndHardRams(int unit, string tag, float speed, int lost, int shakes)
    {
        Host.Reset();
        Match m = Build();
        var hitter = Make("Hitter", null, tag);
        // The hitter carries the tag and a speed along z. Rams at 80 hurt players while 40 does
        // not. Partners are hurt by an Enemy ram at 120 but not at 80.
        hitter.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);

        Host.Collide(m.Units[unit], hitter);
        Host.Frame();

        int full = unit < 2 ? 3 : 2;
        // The bar equals 100·(full−lost)/full in integer math. A player losing one of 3 lives
        // shows 66, and a partner losing one of 2 HP shows 50.
        Assert.Equal((float)(100 * (full - lost) / full), m.Bars[unit].value);
        Assert.Equal(lost == 1, m.Bodies[unit].GetComponent<Renderer>().material.color == Color.red);
        // Vibrations follow their own rule. For players, any shell contact shakes, even one from
        // their own side. Rams and hits on partners do not shake.
        Assert.Equal(shakes, Host.Vibrations.Count);
        NoErrorsButFollow1P();
    }

    [Fact]
    public void WinLabelShowsOnlyTheFallenPlayersLabelWhenItsFlagDrops()
    {
        Host.Reset();
        Match m = Build();
        // A second frame with both players standing must still leave both labels hidden.
        Host.Frame();
        Assert.False(m.Win1.activeSelf);
        Assert.False(m.Win2.activeSelf);

        // As player 2's DeadCoroutine does once its 3 s are up.
        m.P2.GetComponent<PlayerHealth_VS2>().Player2_SetActive = false;
        Host.Frame();

        Assert.True(m.Win2.activeSelf);
        Assert.False(m.Win1.activeSelf);
    }

    [Fact]
    public void PartnersFireAimAndChaseTheirTargetsInTurn()
    {
        Host.Reset();
        Match m = Build();
        var enemy = Make("Target", null, "Enemy", 100f, 60f);
        var agent = m.Partner1.GetComponent<NavMeshAgent>();

        // A Stay contact on partner 2's radar turns partner 2 to face the Enemy-tagged object at
        // (100,0,60).
        Host.Trigger(m.Radar2, enemy, Contact.Stay);
        Assert.True(Faces(m.Partner2, enemy));
        // Partner 1 is first turned away. The contact is with its own player 1, yet partner 1
        // turns to target1 (partner 2) and its agent heads there.
        m.Partner1.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Host.Trigger(m.Radar1, m.P1, Contact.Stay);
        Assert.True(Faces(m.Partner1, m.Partner2));
        Assert.True(agent.destination == m.Partner2.transform.position);
        // Within the 0.5 s timeOut, each partner cannon plays once and a PartnerShell clone
        // exists.
        Host.Run(0.5f);
        Assert.Single(Host.Played(m.Cannon1));
        Assert.Single(Host.Played(m.Cannon2));
        Assert.NotNull(GameObject.Find("PartnerShell(Clone)"));

        var shell = Make("Shell", null, "Shell");
        // Three Shell-tagged hits on partner 2, whose objectHP is 2, destroy it within 0.6 s, with
        // bomb2 played once.
        Host.Collide(m.Partner2, shell);
        Host.Collide(m.Partner2, shell);
        Host.Collide(m.Partner2, shell);
        Assert.True(Host.RunUntil(() => m.Partner2 == null, 0.6f));
        Assert.Single(Host.Sounds, "bomb2");
        // With partner 2 gone, partner 1 turns to target2 (player 2). After a frame, its agent's
        // destination is player 2 as well.
        Host.Trigger(m.Radar1, m.P1, Contact.Stay);
        Assert.True(Faces(m.Partner1, m.P2));
        Host.Frame();
        Assert.True(agent.destination == m.P2.transform.position);
        NoErrorsButFollow1P();
    }
}
