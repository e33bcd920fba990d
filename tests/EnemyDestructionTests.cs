/*
 * Builds enemies for four destruction scripts from their names and drives them with tagged, moving
 * hitters. The tests check HP loss, the red flash, the breakup of TankBody, TurretBody and Gun,
 * the kill report and the enemy's removal. Enemy opens a Stage scene, adds the script through
 * EnemyTests.Add and wires its fields by name, while HP and Of read the same public fields back by
 * reflection. KillCounter is wired as Enemy_Count and counts EnemyDeadMessage, so the tests can
 * see whether a kill was reported.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Stands in for the stage's enemy counter (not in src/): counts the kills reported to it.</summary>
public class KillCounter : MonoBehaviour
{
    public int kills;

    /// <summary>
    /// Received by name through Unity messaging; each call adds one kill.
    /// </summary>
    void EnemyDeadMessage() { kills++; }
}

// Enemy destruction.
public class EnemyDestructionTests
{
    /// <summary>
    /// These are the field names of the three child parts: Enemy wires them, and Of reads them back
    /// in this order.
    /// </summary>
    static readonly string[] Parts = { "TankBody", "TurretBody", "Gun" };

    /// <summary>An enemy as a stage holds it: the script on a box-collider root whose TankBody,
    /// TurretBody and Gun children each have a box, a held rigidbody and a renderer; kills are
    /// reported to a counter.</summary>
    static MonoBehaviour Enemy(string script, int hp)
    {
        MonoBehaviour enemy = null;
        Host.Open("Stage", () =>
        {
            // The root sits 2 above the ground. The parts are parented with their local positions
            // kept, so each one starts at world (0, 2, 0).
            var root = new GameObject("Enemy", typeof(BoxCollider), typeof(AudioSource)) { tag = "Enemy" };
            root.transform.position = new Vector3(0f, 2f, 0f);
            enemy = (MonoBehaviour)EnemyTests.Add(root, script);
            foreach (var name in Parts)
            {
                var part = new GameObject(name, typeof(BoxCollider), typeof(MeshRenderer));
                var body = part.AddComponent<Rigidbody>();
                // Each part starts kinematic with all constraints frozen, so a breakup shows up as
                // isKinematic off and constraints set to None.
                body.isKinematic = true;
                body.constraints = RigidbodyConstraints.FreezeAll;
                part.transform.SetParent(root.transform, false);
                EnemyTests.Wire(enemy, name, part);
            }
            // Only DestroyShip gets a Ship1: a Wreck object whose appearance the breakup test
            // checks.
            if (script == "DestroyShip") EnemyTests.Wire(enemy, "Ship1", new GameObject("Wreck"));
            EnemyTests.Wire(enemy, "Source", root.GetComponent<AudioSource>());
            EnemyTests.Wire(enemy, "Source2", new GameObject("Speaker").AddComponent<AudioSource>());
            EnemyTests.Wire(enemy, "kan", Host.Asset<AudioClip>("kan"));
            EnemyTests.Wire(enemy, "bomb2", Host.Asset<AudioClip>("bomb2"));
            EnemyTests.Wire(enemy, "effectPrefab", Host.Asset<GameObject>("Hit"));
            EnemyTests.Wire(enemy, "effectPrefab2", Host.Asset<GameObject>("Blast"));
            EnemyTests.Wire(enemy, "objectHP", hp);
            EnemyTests.Wire(enemy, "Enemy_Count", new GameObject("Counter", typeof(KillCounter)));
        });
        // One frame runs before the enemy is returned, so its start-up work is done before any hit
        // lands.
        Host.Frame();
        return enemy;
    }

    /// <summary>
    /// The hitter moves along z at the given speed. enemyFirst names the enemy as the first side of
    /// the collision instead of the hitter.
    /// </summary>
    static void Hit(MonoBehaviour enemy, string tag, float speed, bool enemyFirst = false)
    {
        var hitter = new GameObject("Hitter", typeof(Rigidbody)) { tag = tag };
        hitter.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
        if (enemyFirst) Host.Collide(enemy.gameObject, hitter);
        else Host.Collide(hitter, enemy.gameObject);
    }

    /// <summary>
    /// Reads objectHP by reflection so one helper serves every script; the cast requires a public
    /// int field.
    /// </summary>
    static int HP(MonoBehaviour enemy) { return (int)enemy.GetType().GetField("objectHP").GetValue(enemy); }

    static T[] Of<T>(MonoBehaviour enemy)
    {
        // Each part name must be a public GameObject field on the script; otherwise GetField
        // returns null and the call throws.
        return Parts.Select(p => ((GameObject)enemy.GetType().GetField(p).GetValue(enemy)).GetComponent<T>()).ToArray();
    }

    [Fact]
    public void ShellsFlashTheTankThenBreakItUpReportTheKillAndRemoveIt()
    {
        Host.Reset();
        var tank = (DestroyEnemy)Enemy("DestroyEnemy", 2);
        Renderer[] looks = Of<Renderer>(tank);
        Rigidbody[] bodies = Of<Rigidbody>(tank);
        BoxCollider[] boxes = Of<BoxCollider>(tank);
        GameObject hull = tank.TankBody;
        // After the start-up frame, all three part colliders must be off.
        Assert.All(boxes, c => Assert.False(c.enabled));

        Hit(tank, "Shell", 0f);
        Assert.Equal(1, tank.objectHP);
        Assert.All(looks, r => Assert.Equal(Color.red, r.material.color));
        Assert.NotNull(GameObject.Find("Hit(Clone)"));
        // A second shell during the 0.5-second flash costs no HP but still plays kan, which is why
        // four sounds are expected later.
        Hit(tank, "Shell", 0f);
        Assert.Equal(1, tank.objectHP);
        Host.Run(0.5f);
        Assert.All(looks, r => Assert.Equal(Color.white, r.material.color));
        Assert.All(bodies, b => Assert.True(b.isKinematic));

        Hit(tank, "Shell", 0f);
        Assert.Equal(0, tank.objectHP);
        Assert.Equal(new[] { "kan", "kan", "kan", "bomb2" }, Host.Sounds);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        Assert.All(bodies, b => Assert.False(b.isKinematic));
        Assert.All(bodies, b => Assert.Equal(RigidbodyConstraints.None, b.constraints));
        Assert.All(boxes, c => Assert.True(c.enabled));
        // The hull is detached from the root and must end at world zero, not at its start of (0,
        // 2, 0).
        Assert.Null(hull.transform.parent);
        Assert.Equal(Vector3.zero, hull.transform.position);
        Assert.Equal(1, tank.Enemy_Count.GetComponent<KillCounter>().kills);
        // The tank must still exist 1.98 seconds after the kill and be gone one frame later, while
        // the detached hull stays.
        Host.Run(1.98f);
        Assert.True(tank != null);
        Host.Frame();
        Assert.True(tank == null);
        Assert.True(hull != null);
        Assert.Empty(Host.Errors);
    }

    // At 0 HP the tank turns its own collider off, so a later shell reaches no handler, whichever side is named first.
    [Fact]
    public void ShellsAfterTheKillDoNothing()
    {
        Host.Reset();
        var tank = (DestroyEnemy)Enemy("DestroyEnemy", 1);
        Hit(tank, "Shell", 0f, true);
        Hit(tank, "Shell", 0f, true);
        Assert.Equal(0, tank.objectHP);
        Assert.Equal(new[] { "kan", "bomb2" }, Host.Sounds);
        Assert.Equal(Vector3.zero, tank.TankBody.transform.position);
    }

    /// <summary>
    /// The rows fix each script's rules. For DestroyEnemy, an Object at 61 costs 1, an Enemy at 59
    /// and a Player at 200 cost nothing, and DEAD empties HP. Destroy_ESpear takes damage from a
    /// Player at 101 but not from an Object at 99.
    /// </summary>
    [Theory]
    [InlineData("DestroyEnemy", "Object", 61f, 2)]
    [InlineData("DestroyEnemy", "Enemy", 59f, 3)]
    [InlineData("DestroyEnemy", "Player", 200f, 3)]
    [InlineData("DestroyEnemy", "DEAD", 0f, 0)]
    [InlineData("DestroyShip", "Enemy", 61f, 2)]
    [InlineData("DestroyShip", "Object", 200f, 3)]
    [InlineData("DestroyGuards", "Object", 61f, 2)]
    [InlineData("DestroyGuards", "Enemy", 200f, 3)]
    [InlineData("Destroy_ESpear", "Player", 101f, 2)]
    [InlineData("Destroy_ESpear", "Object", 99f, 3)]
    public void HitsCostHpByTagAndImpactSpeed(string script, string tag, float speed, int hpAfter)
    {
        Host.Reset();
        var enemy = Enemy(script, 3);

        Hit(enemy, tag, speed);

        Assert.Equal(hpAfter, HP(enemy));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("DestroyShip", 0.5f, 2)]
    [InlineData("DestroyGuards", 0.5f, 2)]
    [InlineData("Destroy_ESpear", 0.2f, 1)]
    public void AHitFlashesThePartsRedAndOnlyTheSpearTakesHitsDuringTheFlash(string script, float flash, int hpAfterTwoHits)
    {
        Host.Reset();
        var enemy = Enemy(script, 3);
        Renderer[] looks = Of<Renderer>(enemy);

        // Two shells land back to back. The ship and the guards lose 1 of their 3 HP, while the
        // spear loses 2, going from 3 to 1. The parts stay red until just before the flash time
        // ends and are white a frame later.
        Hit(enemy, "Shell", 0f);
        Hit(enemy, "Shell", 0f);
        Assert.Equal(hpAfterTwoHits, HP(enemy));
        Assert.NotNull(GameObject.Find("Hit(Clone)"));
        Host.Run(flash - 0.02f);
        Assert.All(looks, r => Assert.Equal(Color.red, r.material.color));
        Host.Frame();
        Assert.All(looks, r => Assert.Equal(Color.white, r.material.color));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("DestroyShip", true, 1, 1f)]
    [InlineData("DestroyGuards", true, 0, 0.5f)]
    [InlineData("Destroy_ESpear", false, 0, 1f)]
    public void AtZeroHpThePartsBreakAwayTheKillIsReportedAndTheEnemyGoes(string script, bool breaks, int kills, float after)
    {
        Host.Reset();
        var enemy = Enemy(script, 1);
        Rigidbody[] bodies = Of<Rigidbody>(enemy);
        BoxCollider[] boxes = Of<BoxCollider>(enemy);
        var counter = GameObject.Find("Counter").GetComponent<KillCounter>();
        // The Wreck must not be findable before the kill.
        Assert.Null(GameObject.Find("Wreck"));

        Hit(enemy, "Shell", 0f);

        Assert.Contains("bomb2", Host.Sounds);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        // breaks says whether every part rigidbody is freed; in the row without breakup, the
        // colliders may stay off.
        Assert.All(bodies, b => Assert.Equal(breaks, !b.isKinematic && b.constraints == RigidbodyConstraints.None));
        Assert.All(boxes, c => Assert.True(c.enabled || !breaks));
        Assert.Equal(script == "DestroyShip", GameObject.Find("Wreck") != null);
        // Only DestroyShip reports the kill: 1 for it, 0 for the others.
        Assert.Equal(kills, counter.kills);
        // after is how long the enemy outlives the kill: 1 second for the ship and the spear, 0.5
        // for the guards.
        Host.Run(after - 0.02f);
        Assert.True(enemy != null);
        Host.Frame();
        Assert.True(enemy == null);
        Assert.Empty(Host.Errors);
    }
}
