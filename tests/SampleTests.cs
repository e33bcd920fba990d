using System.Collections.Generic;
using StandIn;
using StateMachineSample;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;

// The samples.
public class SampleTests
{
    /// <summary>
    /// A test state that appends its name plus the phase word to owner, typed as
    /// List&lt;string&gt;. The test below expects these entries in the list given to the
    /// constructor.
    /// </summary>
    class Logged : State<List<string>>
    {
        readonly string name;

        public Logged(List<string> log, string name) : base(log) { this.name = name; }

        public override void Enter() { owner.Add(name + " enter"); }
        public override void Execute() { owner.Add(name + " execute"); }
        public override void Exit() { owner.Add(name + " exit"); }
    }

    [Fact]
    public void SpaceFiresAShellAndASampleShellPushesWhatItHitsThenGoes()
    {
        Host.Reset();
        // The gun starts at (0,1,0). That point is the base of the expected shell position below.
        var gun = new GameObject("Gun").AddComponent<ShotShell>();
        gun.transform.position = new Vector3(0f, 1f, 0f);
        gun.shellPrefab = Host.Asset<GameObject>("Shell");
        gun.shellPrefab.AddComponent<Rigidbody>();
        gun.shotSound = Host.Asset<AudioClip>("shot");
        gun.shotSpeed = 100f;
        var bullet = Host.Asset<GameObject>("EnemyBullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<AudioSource>();
        bullet.AddComponent<EnemyBullet>().cannon1 = Host.Asset<AudioClip>("cannon1");
        bullet.GetComponent<EnemyBullet>().effectPrefab1 = Host.Asset<GameObject>("Spark");
        // One frame before any key is held. This lets the components start with the prefabs
        // already wired.
        Host.Frame();

        Host.HoldKey(KeyCode.Space);
        Host.Frame(2);
        var shell = GameObject.Find("Shell(Clone)");
        // After two frames with Space held, the clone must sit at the gun's (0,1,0) plus (0,0,2)
        // times Host.FrameStep.
        Assert.Equal(new Vector3(0f, 1f, 0f) + new Vector3(0f, 0f, 2f) * Host.FrameStep, shell.transform.position);
        // The velocity is shotSpeed times fixedDeltaTime along z. With a fixedDeltaTime of 0.02
        // that is (0,0,2).
        Assert.Equal(new Vector3(0f, 0f, 100f * Time.fixedDeltaTime), shell.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new[] { "shot" }, Host.Sounds);
        // Comparing with == null uses Unity's overloaded equality, which is true once the object
        // is destroyed. The shell must be gone within 3 s.
        Host.Run(3f);
        Assert.True(shell == null);

        // A rotation of Euler(0,90,0) turns the bullet's forward to +x, toward the tank placed at
        // x = 10.
        var fired = Object.Instantiate(bullet, Vector3.zero, Quaternion.Euler(0f, 90f, 0f));
        var tank = new GameObject("Tank", typeof(Rigidbody));
        tank.transform.position = new Vector3(10f, 0f, 0f);
        Host.Frame();
        // One frame after being made, the bullet moves at 50 along its forward.
        Assert.Equal(new Vector3(50f, 0f, 0f), fired.GetComponent<Rigidbody>().velocity);
        Host.Collide(fired, tank);
        // The hit removes the bullet and pushes the tank along +x by 500 times fixedDeltaTime. It
        // also leaves a Spark clone and adds cannon1 after the earlier shot sound.
        Host.Frame();
        Assert.True(fired == null);
        Assert.Equal(new Vector3(500f * Time.fixedDeltaTime, 0f, 0f), tank.GetComponent<Rigidbody>().velocity);
        Assert.NotNull(GameObject.Find("Spark(Clone)"));
        Assert.Equal(new[] { "shot", "cannon1" }, Host.Sounds);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StateMachineEntersExecutesAndExitsItsStates()
    {
        Host.Reset();
        var log = new List<string>();
        var machine = new StateMachine<List<string>>();
        // Update runs before any state is set. This checks that a machine with no current state
        // logs nothing and raises nothing.
        machine.Update();
        var attack = new Logged(log, "attack");

        machine.ChangeState(new Logged(log, "idle"));
        machine.Update();
        // Changing state calls idle's Exit before attack's Enter. Each Update runs only the
        // current state's Execute, which gives the five entries asserted below.
        machine.ChangeState(attack);
        machine.Update();

        Assert.Same(attack, machine.CurrentState);
        Assert.Equal(new[] { "idle enter", "idle execute", "idle exit", "attack enter", "attack execute" }, log);
    }

    [Fact]
    public void PoolMakesBulletsAtTheMuzzleAndReusesReleasedOnes()
    {
        Host.Reset();
        var pool = new GameObject("Pool").AddComponent<Bullet_Pool>();
        pool.Bullet = Host.Asset<GameObject>("Bullet");
        pool.Shott = new GameObject("Shott");
        pool.Shott.transform.position = new Vector3(1f, 2f, 3f);
        Host.Frame();
        // One frame after being added, the pool has made itself the static Bullet_Pool.instance.
        Assert.Same(pool, Bullet_Pool.instance);

        var first = pool.getBullet();
        var second = pool.getBullet();
        // New bullets are named Bullet plus a running count from 0 and start at the muzzle object
        // Shott.
        Assert.Equal(new[] { "Bullet0", "Bullet1" }, new[] { first.name, second.name });
        Assert.Equal(new Vector3(1f, 2f, 3f), first.transform.position);
        first.transform.position = new Vector3(50f, 0f, 0f);
        // Releasing deactivates the bullet. The next get returns that same object, active again
        // and moved back from x = 50 to the muzzle.
        pool.releaseBullet(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.getBullet());
        Assert.True(first.activeSelf);
        Assert.Equal(new Vector3(1f, 2f, 3f), first.transform.position);
        // After the muzzle moves, a reused shell leaves from where it now is.
        pool.Shott.transform.position = new Vector3(4f, 5f, 6f);
        pool.releaseBullet(second);
        Assert.Same(second, pool.getBullet());
        Assert.Equal(new Vector3(4f, 5f, 6f), second.transform.position);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void BenchmarkSpawnsYellowAtSigns(int spawnType)
    {
        Host.Reset();
        var bench = new GameObject("Benchmark").AddComponent<Benchmark03>();
        // SpawnType 0 expects TextMeshPro labels. Any other value expects TextMesh labels that use
        // the font's material.
        bench.SpawnType = spawnType;
        bench.NumberOfNPC = 3;
        bench.TheFont = Host.Asset<Font>("Font");
        bench.TheFont.material = Host.Asset<Material>("FontMaterial");
        Host.Frame();

        int count = 0;
        // Find returns one object still named "New Game Object". Renaming it to Seen at the end of
        // the body lets the next Find reach another spawn, so count ends at the number of spawns.
        for (GameObject go; (go = GameObject.Find("New Game Object")) != null; count++)
        {
            var tmp = go.GetComponent<TextMeshPro>();
            var mesh = go.GetComponent<TextMesh>();
            Assert.Equal("@", spawnType == 0 ? tmp.text : mesh.text);
            Assert.Equal(new Color(1f, 1f, 0f), spawnType == 0 ? tmp.color : mesh.color);
            if (spawnType != 0) Assert.Same(bench.TheFont.material, mesh.GetComponent<Renderer>().sharedMaterial);
            go.name = "Seen";
        }
        // NumberOfNPC = 3 must produce exactly three labels, each "@" in yellow (1,1,0).
        Assert.Equal(3, count);
        Assert.Empty(Host.Errors);
    }
}
