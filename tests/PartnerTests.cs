/*
 * Checks the partner tank and its helper triggers. Stage builds a Stage1 scene with a score, a
 * partner tank carrying either DestroyPartner or Destroy_Supporter, and an enemy. The tests push
 * triggers, collisions and time through Host to check that the partner faces, charges and rams
 * enemies, and loses HP only to certain hits. They also check that its loss reaches the score and
 * that its triggers steer it or its chasers. Faces checks a heading within about 2.6 degrees, and
 * Hitter makes a tagged body moving toward −z.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The partner tank.
public class PartnerTests
{
    /// <summary>
    /// Forwards to VSTests.Make unchanged, so name, parent, tag and x/z position follow that
    /// helper.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float z = 0f)
    {
        return VSTests.Make(name, parent, tag, x, z);
    }

    /// <summary>
    /// The Renderer lets the tests read the hull's damage colour from the Body child later.
    /// </summary>
    static GameObject Renderer(GameObject parent, string name) { var go = Make(name, parent); go.AddComponent<Renderer>(); return go; }

    /// <summary>A stage's score and a partner named Partner_mini2 with its hull script (DestroyPartner,
    /// or Destroy_Supporter), an agent and an enemy ahead to its right.</summary>
    static GameObject Stage(bool supporter, int hp, out Score score, out GameObject enemy)
    {
        // Set inside the scene-build callback and handed out only after the frame below.
        GameObject partner = null, foe = null;
        Score s = null;
        Host.Open("Stage1", () =>
        {
            var fx = Host.Asset<GameObject>("Effect");
            s = Make("Score").AddComponent<Score>();
            s.ScoreLabel = Make("ScoreLabel");
            s.HighScoreLabel = Make("HighScoreLabel");
            s.PartnerDeadLabel = Make("PartnerDeadLabel");
            s.gameObject.AddComponent<AudioSource>();
            s.DeadPartner = Host.Asset<AudioClip>("DeadPartner");
            partner = Make("Partner_mini2", null, "Player");
            // Speed 10 is the baseline the charge tests compare against: a charge raises it to 130
            // and the restore brings it back to 10.
            partner.AddComponent<NavMeshAgent>().speed = 10f;
            var source = partner.AddComponent<AudioSource>();
            GameObject body = Renderer(partner, "Body"), turret = Renderer(partner, "Turret"), gun = Renderer(partner, "Gun");
            // Both hull scripts get the same fields, but only DestroyPartner gets the Score
            // object. This matches the test where the supporter tells nobody when it dies.
            if (supporter)
            {
                var d = partner.AddComponent<Destroy_Supporter>();
                d.objectHP = hp;
                d.Source = source;
                d.TankBody = body;
                d.TurretBody = turret;
                d.Gun = gun;
                d.effectPrefab = d.effectPrefab2 = fx;
                d.bomb2 = Host.Asset<AudioClip>("bomb2");
            }
            else
            {
                var d = partner.AddComponent<DestroyPartner>();
                d.objectHP = hp;
                d.Source = source;
                d.TankBody = body;
                d.TurretBody = turret;
                d.Gun = gun;
                d.effectPrefab = d.effectPrefab2 = fx;
                d.bomb2 = Host.Asset<AudioClip>("bomb2");
                // The tests expect the partner's death to reach Score.Partner_alive,
                // PartnerDeadLabel and the DeadPartner sound through this object.
                d.Score = s.gameObject;
            }
            // At (40, 30) the enemy is ahead and to the right of a partner at the origin facing
            // +z, so the radar test has a real turn to check.
            foe = Make("Enemy", null, "Enemy", 40f, 30f);
            foe.AddComponent<Rigidbody>();
        });
        Host.Frame();
        score = s;
        enemy = foe;
        return partner;
    }

    static bool Faces(GameObject a, Vector3 point)
    {
        // Compares the forward axis with the unit direction to the point. Above 0.999 means within
        // about 2.6 degrees; a point at the object's own position normalises to zero and fails.
        return Vector3.Dot(a.transform.forward, (point - a.transform.position).normalized) > 0.999f;
    }

    static GameObject Hitter(string tag, float speed)
    {
        var hitter = Make("Hitter", null, tag);
        // Velocity (0, 0, −speed) makes the hit speed equal to speed, which the ram cases compare
        // with the threshold of 100. Speed 0 gives a still body.
        hitter.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -speed);
        return hitter;
    }

    [Fact]
    public void PartnerAimsChargesRamsAndItsLossReachesTheScore()
    {
        Host.Reset();
        GameObject partner = Stage(false, 2, out Score score, out GameObject enemy);
        var agent = partner.GetComponent<NavMeshAgent>();
        GameObject radar = Make("Radar", partner), charge = Make("Charge", partner), lance = Make("Lance", partner);
        radar.AddComponent<PartnerRadar>();
        var c = charge.AddComponent<PatnerChase_C_P>();
        c.timeOut = 1f;
        c.force = 500f;
        c.Lance = lance;
        c.effectPrefab = Host.Asset<GameObject>("Effect");
        Host.Frame();

        // A Stay contact on the radar must turn the partner toward the enemy at once.
        Host.Trigger(radar, enemy, Contact.Stay);
        Assert.True(Faces(partner, enemy.transform.position));

        Host.Trigger(charge, enemy);
        // timeOut is 1 s. At 0.7 s the lock has not lasted long enough and at 0.9 s it has, so
        // Charge flips between the two checks.
        Host.Run(0.7f);
        Assert.False(c.Charge);
        Host.Run(0.2f);
        Assert.True(c.Charge);
        // The enter after the lock fires the charge: the tag becomes Shell, speed goes from 10 to
        // 130, the lance shows and the agent heads for the enemy.
        Host.Trigger(charge, enemy);
        Assert.Equal("Shell", partner.tag);
        Assert.Equal(130f, agent.speed);
        Assert.True(lance.activeSelf);
        Assert.True(agent.destination == enemy.transform.position);
        Host.Collide(charge, enemy);
        // A positive dot means the rammed enemy is pushed along the charge trigger's forward
        // direction.
        Assert.True(Vector3.Dot(enemy.GetComponent<Rigidbody>().velocity, charge.transform.forward) > 0f);
        // Restored 3 s after the enemy leaves, the next lock-on counts down again.
        Host.Trigger(charge, enemy, Contact.Exit);
        // 3.1 s is just past the 3 s restore. An immediate enter then must not charge, because the
        // lock count starts over.
        Host.Run(3.1f);
        Host.Trigger(charge, enemy);
        Host.Frame();
        Assert.False(c.Charge);

        // Speed 0 is enough here, since EnemyShell hits count whatever their speed.
        var shell = Hitter("EnemyShell", 0f);
        Host.Collide(partner, shell);
        // With HP 2, the first hit turns the body red but leaves the partner alive; the second
        // brings HP to 0 and reports the loss.
        Assert.Equal(Color.red, partner.transform.Find("Body").GetComponent<Renderer>().material.color);
        Assert.True(score.Partner_alive);
        Host.Collide(partner, shell);
        Assert.False(score.Partner_alive);
        Assert.True(score.PartnerDeadLabel.activeSelf);
        Assert.Contains("DeadPartner", Host.Sounds);
        // DestroyPartner removes the partner after 2 s: it is still present at 1.9 s and gone
        // within the next 0.2 s.
        Host.Run(1.9f);
        Assert.True(partner != null);
        Assert.True(Host.RunUntil(() => partner == null, 0.2f));
        Assert.Empty(Host.Errors);
    }

    // The L3 charge: an enemy entering before the lock has lasted timeOut is not charged; once
    // charged, the lance and shield show, and 3 s after the enemy leaves all is as before, the
    // lock-on count too.
    [Fact]
    public void L3ChargeWaitsForTheLockAndRestoresAfterTheEnemyLeaves()
    {
        Host.Reset();
        GameObject partner = Stage(false, 2, out _, out GameObject enemy);
        var agent = partner.GetComponent<NavMeshAgent>();
        GameObject charge = Make("Charge", partner), lance = Make("Lance", partner), shield = Make("Shield", partner);
        var c = charge.AddComponent<PatnerChase_C_P_L3>();
        c.timeOut = 1f;
        c.Lance = lance;
        c.Shield = shield;
        c.effectPrefab = Host.Asset<GameObject>("Effect");
        Host.Frame();

        // Enter, one frame, enter again well inside timeOut: the tag stays Player and the speed
        // 10, so no charge.
        Host.Trigger(charge, enemy);
        Host.Frame();
        Host.Trigger(charge, enemy);
        Assert.Equal("Player", partner.tag);
        Assert.Equal(10f, agent.speed);
        // After 1 s, equal to timeOut, the next enter charges and shows both lance and shield.
        Host.Run(1f);
        Host.Trigger(charge, enemy);
        Assert.Equal(130f, agent.speed);
        Assert.True(lance.activeSelf && shield.activeSelf);

        Host.Trigger(charge, enemy, Contact.Exit);
        // The restore lands between 2.9 and 3.02 s after the exit: the tag is still Shell before
        // and back to Player after.
        Host.Run(2.9f);
        Assert.Equal("Shell", partner.tag);
        Host.Run(0.12f);
        Assert.Equal("Player", partner.tag);
        Assert.Equal(10f, agent.speed);
        Assert.False(lance.activeSelf || shield.activeSelf);
        Assert.False(c.Charge);
        // As with the basic charge, the lock count starts over, so an enter straight after the
        // restore does not charge.
        Host.Trigger(charge, enemy);
        Host.Frame();
        Assert.False(c.Charge);
        Assert.Empty(Host.Errors);
    }

    // DestroyPartner: the enemy's shells, or an enemy ramming faster than 100; Destroy_Supporter
    // also props and players ramming. At 0 HP the partner goes after 2 s and tells the score; the
    // supporter goes after 1 s and tells nobody. A second hit in that delay is no second death.
    [Theory]
    [InlineData(false, "EnemyShell", 0f, true)]
    [InlineData(false, "Enemy", 120f, true)]
    [InlineData(false, "Enemy", 80f, false)]
    [InlineData(false, "Object", 120f, false)]
    [InlineData(false, "Shell", 0f, false)]
    [InlineData(true, "EnemyShell", 0f, true)]
    [InlineData(true, "Object", 120f, true)]
    [InlineData(true, "Player", 120f, true)]
    [InlineData(true, "Player", 80f, false)]
    public void PartnersLoseHPOnlyToEnemyShellsAndHardRams(bool supporter, string tag, float speed, bool dies)
    {
        Host.Reset();
        // HP 1 means one counted hit kills. The hitter then collides twice, to check that a second
        // hit inside the death delay counts for nothing.
        GameObject partner = Stage(supporter, 1, out Score score, out _);

        var hitter = Hitter(tag, speed);
        Host.Collide(partner, hitter);
        Host.Collide(partner, hitter);
        // Just short of the delay (1 s for the supporter, 2 s for the partner) the object must
        // still exist; 0.04 s more crosses it.
        Host.Run(supporter ? 0.98f : 1.98f);
        Assert.True(partner != null);
        Host.Run(0.04f);

        Assert.Equal(dies, partner == null);
        // Partner_alive stays true when nothing died, and also when the supporter died, since the
        // supporter tells the score nothing.
        Assert.Equal(!dies || supporter, score.Partner_alive);
        // Exactly one bomb2 per death shows that the second hit did not start a second death.
        Assert.Equal(dies ? 1 : 0, Host.Sounds.Count(s => s == "bomb2"));
        Assert.Equal(dies && !supporter ? 1 : 0, Host.Sounds.Count(s => s == "DeadPartner"));
        Assert.Empty(Host.Errors);
    }

    // The partner's triggers: Chase_Partner and Chase_Out_Partner steer it away from an enemy
    // (Chase_Partner back to its leader once the enemy leaves), PartnerRadar_InOut faces the enemy
    // as it enters and leaves, Follow_Partner keeps its label above it; PatnerChase_Trigger sends a
    // chaser to the enemy, and Chase_Jump_Pa only once it has landed.
    [Fact]
    public void PartnerSteersByItsTriggersAndChasersHeadForTheEnemy()
    {
        Host.Reset();
        GameObject partner = null, away = null, outer = null, inOut = null, label = null, chaser = null, jumper = null, leader = null, enemy = null;
        Host.Open("Stage1", () =>
        {
            // Built by hand rather than through Stage, so only the agent and the trigger children
            // exist on this partner.
            partner = Make("Patner_mini2");
            partner.AddComponent<NavMeshAgent>().speed = 10f;
            // The leader sits at z = −30, the point Chase_Partner sends the partner back to once
            // the enemy leaves.
            leader = Make("Player1", null, "Player", 0f, -30f);
            away = Make("Away", partner);
            away.AddComponent<Chase_Partner>().Leader = leader;
            outer = Make("Out", partner);
            outer.AddComponent<Chase_Out_Partner>();
            inOut = Make("InOut", partner);
            inOut.AddComponent<PartnerRadar_InOut>();
            label = Make("Label");
            label.AddComponent<Follow_Partner>().offset = new Vector3(0f, 5f, 0f);
            // The chaser and jumper stand at x = 50 and x = −50, apart from the partner at the
            // origin and the enemy at x = 10.
            chaser = Make("Chaser", null, "Player", 50f);
            chaser.AddComponent<NavMeshAgent>();
            chaser.AddComponent<PatnerChase_Trigger>();
            jumper = Make("Jumper", null, "Player", -50f);
            jumper.AddComponent<NavMeshAgent>();
            jumper.AddComponent<Chase_Jump_Pa>();
            enemy = Make("Enemy", null, "Enemy", 10f);
        });
        Host.Frame();
        var agent = partner.GetComponent<NavMeshAgent>();

        Host.Trigger(away, enemy);
        // The enemy is at x = 10 and the partner at 0, so the expected point (−20, 0, 0) lies 20
        // away on the side opposite the enemy.
        Assert.True(agent.destination == new Vector3(-20f, 0f, 0f));
        Host.Trigger(away, enemy, Contact.Exit);
        Assert.True(agent.destination == leader.transform.position);
        Host.Trigger(outer, enemy);
        Assert.True(agent.destination == new Vector3(-20f, 0f, 0f));
        Host.Trigger(inOut, enemy);
        Assert.True(Faces(partner, enemy.transform.position));
        // Moving the enemy to (0, 0, 10) before the exit shows the facing follows the enemy's
        // position at exit time as well.
        enemy.transform.position = new Vector3(0f, 0f, 10f);
        Host.Trigger(inOut, enemy, Contact.Exit);
        Assert.True(Faces(partner, enemy.transform.position));
        Host.Run(0.5f);
        // After 0.5 s the label sits at the partner's position plus its offset of (0, 5, 0).
        Assert.True(label.transform.position == partner.transform.position + new Vector3(0f, 5f, 0f));

        Host.Trigger(chaser, enemy);
        Assert.True(chaser.GetComponent<NavMeshAgent>().destination == enemy.transform.position);
        var jumpAgent = jumper.GetComponent<NavMeshAgent>();
        Host.Trigger(jumper, enemy);
        // Before landing, the jumper's agent stays disabled and its destination stays at zero.
        Assert.False(jumpAgent.enabled);
        Assert.True(jumpAgent.destination == Vector3.zero);
        // A collision with a Ground-tagged object counts as landing; the next enter then enables
        // the agent and sends it to the enemy.
        Host.Collide(jumper, Make("Ground", null, "Ground"));
        Host.Trigger(jumper, enemy);
        Assert.True(jumpAgent.enabled);
        Assert.True(jumpAgent.destination == enemy.transform.position);
        Assert.Empty(Host.Errors);
    }
}
