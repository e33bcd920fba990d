/*
 * Tests the behaviour of stage prop and hazard scripts. Each test first resets the Host, then
 * builds a prop with the reflective Prop helper. It advances frames or seconds and delivers
 * collisions, trigger entries or messages. Finally it checks the prop's fields, the effect clones
 * found by name, the sound names in Host.Sounds and, in most tests, that Host.Errors stays empty.
 * Prop fills any public field the test leaves unset, and Hit produces the tagged, moving bodies
 * that count against a prop's objectHP.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// Stage props and hazards.
public class PropTests
{
    // A prop as a stage holds it: its object with the components it needs and the script, whose
    // clips and effect prefabs are named after their fields, sources are the object's own, and
    // other objects are plain bodies of the stage.
    static T Prop<T>(params Type[] with) where T : Component { return (T)Prop(typeof(T), with); }

    /// <summary>
    /// Builds one object holding the given components and the script, then walks the script's
    /// public fields. Each field still unset is filled by its type: an AudioClip is loaded under
    /// the field's own name, an AudioSource is the object's own, and a GameObject is an effect
    /// asset if its name starts with "effect". Any other GameObject field gets a new body with a
    /// Rigidbody and a BoxCollider. Fields of any other type stay as they are.
    /// </summary>
    static Component Prop(Type script, params Type[] with)
    {
        // The script goes last in the component list, so every listed component is already on the
        // object when the script is added.
        var made = new GameObject("Prop", with.Append(script).ToArray()).GetComponent(script);
        foreach (var f in script.GetFields())
        {
            // Values the test or the script already set are kept. The second check uses
            // UnityEngine.Object's equality, so a destroyed object also counts as unset.
            if (f.GetValue(made) is UnityEngine.Object o && o != null) continue;
            if (f.FieldType == typeof(AudioClip)) f.SetValue(made, Host.Asset<AudioClip>(f.Name));
            else if (f.FieldType == typeof(AudioSource)) f.SetValue(made, made.GetComponent<AudioSource>());
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(made, f.Name.StartsWith("effect") ? Host.Asset<GameObject>(f.Name) : new GameObject(f.Name, typeof(Rigidbody), typeof(BoxCollider)));
        }
        return made;
    }

    /// <summary>
    /// Type.GetField returns null for a name the type lacks, so a misspelt field throws here
    /// instead of being skipped.
    /// </summary>
    static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }

    // A shell (or anything with that tag) hits the prop at that speed.
    static void Hit(GameObject prop, string tag, float speed = 100f)
    {
        // The body is named after its tag as well as tagged with it, and it moves along +z at the
        // given speed.
        var shell = new GameObject(tag, typeof(Rigidbody)) { tag = tag };
        shell.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
        Host.Collide(prop, shell);
    }

    /// <summary>
    /// The last two rows give an empty name list, so Split with RemoveEmptyEntries yields no parts
    /// and Prop is never called with the null part type.
    /// </summary>
    [Theory]
    [InlineData(typeof(Parent_Object), "ChildObject1 ChildObject2 ChildObject3", typeof(ObjectShott))]
    [InlineData(typeof(Parent_LogObject), "LogObject1 LogObject2 LogObject3", typeof(LogShott))]
    [InlineData(typeof(DestroyWall), "Wall", typeof(WallFall))]
    [InlineData(typeof(DestroyGate), "BOSS Spear1_Chase", typeof(PYRAMID_Shott))]
    [InlineData(typeof(DestroyObject), "", null)]
    [InlineData(typeof(DestroyMaru), "", null)]
    public void ShellsBreakPropsOnTheHitAfterTheirHPAndFreeTheirParts(Type breaker, string partFields, Type part)
    {
        Host.Reset();
        Component prop = null;
        GameObject[] parts = null;
        Host.Build(() =>
        {
            parts = partFields.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(name =>
            {
                // LogShott parts get a CapsuleCollider and every other part type gets a
                // BoxCollider. The asserts below only read the Collider base type, so they cover
                // both.
                var p = Prop(part, typeof(Rigidbody), part == typeof(LogShott) ? typeof(CapsuleCollider) : typeof(BoxCollider), typeof(AudioSource)).gameObject;
                p.name = name;
                return p;
            }).ToArray();
            prop = Prop(breaker, typeof(AudioSource));
            foreach (var p in parts)
            {
                // Each part's name equals a field of the breaker, so this stores the part in that
                // field. Prop therefore leaves the field alone, and the part hangs under the prop
                // in the hierarchy.
                Set(prop, p.name, p);
                p.transform.SetParent(prop.transform);
            }
            // With objectHP 1 the first hit must leave everything in place and the second must
            // break the prop.
            Set(prop, "objectHP", 1);
            // Only breakers that declare timeOut get it, and 100 seconds is far longer than the
            // 1.1 seconds the test runs.
            breaker.GetField("timeOut")?.SetValue(prop, 100f);
        });
        // The breaker's other plain GameObject fields are the bodies Prop created. They must stay
        // inactive until the break and be active afterwards.
        var woken = breaker.GetFields().Where(f => f.FieldType == typeof(GameObject) && !f.Name.StartsWith("effect"))
            .Select(f => (GameObject)f.GetValue(prop)).Except(parts).ToArray();
        Host.Frame();

        Hit(prop.gameObject, "Shell");
        Assert.Null(GameObject.Find("effectPrefab2(Clone)"));
        Assert.All(parts, p => Assert.False(p.GetComponent<Collider>().enabled));
        Assert.All(woken, w => Assert.False(w.activeSelf));
        // A hit tagged EnemyShell counts against the HP just as a Shell hit does.
        Hit(prop.gameObject, "EnemyShell");
        Assert.NotNull(GameObject.Find("effectPrefab2(Clone)"));
        Assert.All(parts, p => Assert.True(p.GetComponent<Collider>().enabled && p.GetComponent<Rigidbody>().useGravity));
        Assert.All(woken, w => Assert.True(w.activeSelf));
        Assert.Contains("kan", Host.Sounds);
        // After 1.1 more seconds the prop must be gone. The comparison uses Unity's equality,
        // which is true for a destroyed component.
        Host.Run(1.1f);
        Assert.True(prop == null);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(typeof(BillFall), "Shell")]
    [InlineData(typeof(EnemyBillFall), "EnemyShell")]
    [InlineData(typeof(TreeFall), "Shell")]
    [InlineData(typeof(FireBox), "EnemyShell")]
    public void FallingPropsGiveWayOnTheHitAfterTheirHP(Type type, string shell)
    {
        Host.Reset();
        Component prop = null;
        Host.Build(() =>
        {
            prop = Prop(type, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource));
            // Freezing every axis lets the fallen check below see the release as constraints reset
            // to None.
            prop.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            // HP 2: the first two hits must change nothing, and the third must make the prop give
            // way.
            Set(prop, "objectHP", 2);
        });
        // Effect_Fire and Enemy exist only on some of these types. When a field is missing, the
        // null value drops that condition from fallen and from the asserts on the enemy's gravity.
        var fire = type.GetField("Effect_Fire")?.GetValue(prop) as GameObject;
        var enemy = (type.GetField("Enemy")?.GetValue(prop) as GameObject)?.GetComponent<Rigidbody>();
        Func<bool> fallen = () => prop.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.None || fire != null && fire.activeSelf;
        Host.Frame();

        Hit(prop.gameObject, shell);
        Hit(prop.gameObject, shell);
        Assert.False(fallen());
        Assert.False(enemy != null && enemy.useGravity);
        Hit(prop.gameObject, shell);
        Assert.True(fallen());
        Assert.True(enemy == null || enemy.useGravity);
        // One "kan" per hit, including the two hits that change nothing visible.
        Assert.Equal(3, Host.Sounds.Count(s => s == "kan"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BurningCarStopsAndDropsItsRiderOnTheHitAfterItsHP()
    {
        Host.Reset();
        FireCar car = null;
        Follow_Car rider = null;
        Host.Build(() =>
        {
            // HP 4 sets the timeline the asserts follow: the first hit keeps the fire off and the
            // second lights it. The third and fourth hold the rider 7.5 units above the car, and
            // the fifth stops the car.
            car = Prop<FireCar>(typeof(Rigidbody), typeof(AudioSource));
            car.objectHP = 4;
            rider = new GameObject("Soldier", typeof(Follow_Car)).GetComponent<Follow_Car>();
            rider.target = car.transform;
            car.Enemy = rider.gameObject;
        });
        var body = car.GetComponent<Rigidbody>();
        // The car starts moving at 10 units a second along z, so the later zero velocity shows
        // that the final hit stopped it.
        body.velocity = new Vector3(0f, 0f, 10f);
        Host.Frame();

        Hit(car.gameObject, "Shell");
        Assert.False(car.Effect_Fire.activeSelf);
        Hit(car.gameObject, "EnemyShell");
        Assert.True(car.Effect_Fire.activeSelf);
        Hit(car.gameObject, "Shell");
        Hit(car.gameObject, "Shell");
        Assert.Equal(new Vector3(0f, 7.5f, 0f), rider.transform.position - car.transform.position);
        Hit(car.gameObject, "Shell");
        Assert.Equal(Vector3.zero, body.velocity);
        Host.Frame();
        // One frame after the stop, the rider has dropped from the 7.5-unit offset onto the car's
        // own position.
        Assert.Equal(car.transform.position, rider.transform.position);
        Host.Run(8f);
        Assert.True(car == null);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(typeof(LogShott), 60f)]
    [InlineData(typeof(PYRAMID_Shott), 60f)]
    [InlineData(typeof(Chimney_Shott), 30f)]
    public void ReleasedPartsFallAndPushOnlyWhatTheyHitHard(Type type, float speed)
    {
        Host.Reset();
        // The same part is built for several types, so it carries both collider kinds.
        Component part = Prop(type, typeof(Rigidbody), typeof(BoxCollider), typeof(CapsuleCollider), typeof(AudioSource));
        Set(part, "force", 1000f);
        var tank = new GameObject("Tank", typeof(Rigidbody)).GetComponent<Rigidbody>();
        Host.Frame();
        Assert.False(part.GetComponent<Rigidbody>().useGravity);

        // Gravity stays off until this message arrives.
        part.SendMessage("hogehogeMessage");
        Assert.True(part.GetComponent<Rigidbody>().useGravity);
        tank.velocity = new Vector3(0f, 0f, -speed);
        // At exactly the threshold speed the tank's velocity is unchanged.
        Host.Collide(part.gameObject, tank.gameObject);
        Assert.Equal(-speed, tank.velocity.z);
        tank.velocity = new Vector3(0f, 0f, -speed - 5f);
        Host.Collide(part.gameObject, tank.gameObject);
        // At 5 units a second past the threshold, the tank gains force × Time.fixedDeltaTime along
        // +z. For LogShott that is -65 plus 1000 times the fixed step, compared to three decimal
        // places.
        Assert.Equal(-speed - 5f + 1000f * Time.fixedDeltaTime, tank.velocity.z, 3);
        // Falling fast onto the ground, which has no Rigidbody.
        part.GetComponent<Rigidbody>().velocity = new Vector3(0f, -speed - 5f, 0f);
        // Only the absence of errors is checked for this contact with a body that has no
        // Rigidbody.
        Host.Collide(part.gameObject, new GameObject("Ground"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each type is destroyed after its own delay, and the test checks 0.1 seconds either side of
    /// that delay.
    /// </summary>
    [Theory]
    [InlineData(typeof(DesetEffect), 3f)]
    [InlineData(typeof(FogEffect), 5f)]
    public void SandAndFogBlowAwayAfterTheirHPInEntries(Type type, float delay)
    {
        Host.Reset();
        Component prop = Prop(type, typeof(BoxCollider), typeof(AudioSource));
        Set(prop, "objectHP", 2);
        Host.Frame();

        // HP 2 here counts entries by any object, untagged ones included. The first entry changes
        // nothing.
        Host.Trigger(prop.gameObject, new GameObject("Tank"));
        Assert.Null(GameObject.Find("effectPrefab(Clone)"));
        Host.Trigger(prop.gameObject, new GameObject("Rock"));
        Assert.NotNull(GameObject.Find("effectPrefab(Clone)"));
        // Once it has blown away, the trigger collider is off, so further entries have no effect.
        Assert.False(prop.GetComponent<BoxCollider>().enabled);
        Host.Run(delay - 0.1f);
        Assert.True(prop != null);
        Host.Run(0.2f);
        Assert.True(prop == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BomberBlastsAsAPlayerShellForATenthOfASecondThenGoes()
    {
        Host.Reset();
        var bomb = Prop<BomberEffect>(typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource));
        bomb.objectHP = 1;
        Host.Frame();

        // Hits at speed 1 tagged Enemy are enough. With objectHP 1, the second hit sets the bomber
        // off.
        Hit(bomb.gameObject, "Enemy", 1f);
        Hit(bomb.gameObject, "Enemy", 1f);
        // The blast widens the collider to 4 on each side and plays "bomber" once.
        Assert.Equal(new Vector3(4f, 4f, 4f), bomb.GetComponent<BoxCollider>().size);
        Assert.Equal(new[] { "bomber" }, Host.Sounds);
        Host.Frame(2);
        // For a short time the bomber carries the Shell tag, so other props count it as a player
        // shell. After 0.1 seconds it is untagged, the effect has spawned and the renderer is
        // hidden. About half a second later the bomber is destroyed.
        Assert.Equal("Shell", bomb.tag);
        Host.Run(0.1f);
        Assert.Equal("Untagged", bomb.tag);
        Assert.NotNull(GameObject.Find("effectPrefab(Clone)"));
        Assert.False(bomb.GetComponent<Renderer>().enabled);
        Host.Run(0.5f);
        Assert.True(bomb == null);
    }

    [Fact]
    public void ChimneySmokeHangsOverheadUntilATaggedHit()
    {
        Host.Reset();
        var chimney = Prop<Chimney>(typeof(Rigidbody), typeof(AudioSource));
        chimney.transform.position = new Vector3(0f, 5f, 0f);
        Host.Frame();
        var smoke = GameObject.Find("effectPrefab(Clone)");
        // The smoke appears on the first frame, 30 units above the chimney at height 5.
        Assert.Equal(new Vector3(0f, 35f, 0f), smoke.transform.position);

        // An untagged hit leaves the smoke up. A Shell hit removes it within 3.1 seconds.
        Hit(chimney.gameObject, "Untagged");
        Host.Run(3.1f);
        Assert.True(smoke != null);
        Hit(chimney.gameObject, "Shell");
        Host.Run(3.1f);
        Assert.True(smoke == null);
        Assert.Equal(3, Host.Sounds.Count);
    }

    [Fact]
    public void TowerCollapsesOnItsOwnWithEveryPieceSolid()
    {
        Host.Reset();
        DestroyTower tower = null;
        Host.Build(() => tower = Prop<DestroyTower>(typeof(AudioSource)));
        // The fifteen Floor fields each get a body from Prop.
        var pieces = typeof(DestroyTower).GetFields().Where(f => f.Name.StartsWith("Floor")).Select(f => (GameObject)f.GetValue(tower)).ToArray();
        Assert.Equal(15, pieces.Length);
        // Making the pieces kinematic here lets the later assert show that the collapse itself
        // clears isKinematic.
        foreach (var p in pieces) p.GetComponent<Rigidbody>().isKinematic = true;
        Host.Frame();
        Assert.All(pieces, p => Assert.False(p.GetComponent<BoxCollider>().enabled));

        // No hit is needed: after 0.1 seconds the tower plays "bomb2", spawns the effect and frees
        // every piece. Groud shows for about a second, and the tower is gone 1.1 seconds after
        // that.
        Host.Run(0.1f);
        Assert.Equal(new[] { "bomb2" }, Host.Sounds);
        Assert.NotNull(GameObject.Find("effectPrefab2(Clone)"));
        Assert.All(pieces, p => Assert.True(p.GetComponent<BoxCollider>().enabled && !p.GetComponent<Rigidbody>().isKinematic));
        Assert.True(tower.Groud.activeSelf);
        Host.Run(1f);
        Assert.False(tower.Groud.activeSelf);
        Host.Run(1.1f);
        Assert.True(tower == null);
    }

    [Fact]
    public void BrokenDamFloodsFromItsMuzzlesThenShowsTheWaveAndTheShip()
    {
        Host.Reset();
        var water = Host.Asset<GameObject>("Water");
        water.AddComponent<Rigidbody>();
        // Every water clone spawned from this asset moves at 30 along +z, which the velocity check
        // below relies on.
        water.AddComponent<Water_Shott>().speed = 30f;
        Destroy_DAM dam = null;
        Host.Build(() =>
        {
            dam = Prop<Destroy_DAM>(typeof(AudioSource));
            dam.timeOut = 0.5f;
            dam.WaterStop = 2f;
            dam.Water_Box_Prefab = water;
            // All three muzzles share one transform, so the clones all start at the same point.
            dam.muzzle1 = dam.muzzle2 = dam.muzzle3 = new GameObject("Muzzle").transform;
        });
        Host.Frame();
        Assert.False(dam.Wave.activeSelf || dam.Ship.activeSelf);

        // A first hit at speed 50 shows Wave_DAM, and the next hit hides it. Wave and Ship stay
        // off until about 2 seconds later, which matches WaterStop. By then "water" has played
        // three times.
        Hit(dam.gameObject, "Shell", 50f);
        Assert.True(dam.Wave_DAM.activeSelf);
        Hit(dam.gameObject, "Shell");
        Assert.False(dam.Wave_DAM.activeSelf);
        Host.Run(1.9f);
        Assert.Equal(3, Host.Sounds.Count(s => s == "water"));
        Assert.Equal(new Vector3(0f, 0f, 30f), GameObject.Find("Water(Clone)").GetComponent<Rigidbody>().velocity);
        Assert.False(dam.Ship.activeSelf);
        Host.Run(0.3f);
        Assert.True(dam.Wave.activeSelf && dam.Ship.activeSelf);
        Assert.Equal(1, Host.Sounds.Count(s => s == "Ship_Sound"));
        Host.Run(10f);
        Assert.True(dam == null);
    }

    [Fact]
    public void CloudsComeFromEitherSideLessAndLessOften()
    {
        Host.Reset();
        // The fixed seed makes the choice of side repeatable, although the assert accepts either
        // side.
        Host.Seed(1);
        var spawner = new GameObject("CloudShot").AddComponent<CloudShot>();
        spawner.transform.position = new Vector3(5f, 40f, 300f);
        spawner.CloudPrefab = Host.Asset<GameObject>("Cloud");
        spawner.timeOut = 1f;
        spawner.Shott_X = -40;

        Host.Run(1.1f);
        var first = GameObject.Find("Cloud(Clone)");
        // Shott_X sets a spawn point 40 units to either side in x. The spawner's own x of 5 is
        // dropped, and its y and z are kept.
        Assert.Contains(first.transform.position, new[] { new Vector3(-40f, 40f, 300f), new Vector3(40f, 40f, 300f) });
        Host.Run(5.8f);
        // timeOut grows by 5 with each cloud. The first cloud comes at 1 second and the gap to the
        // next equals the new timeOut: 6 seconds, so it arrives around the 7-second mark, after
        // which timeOut is 11.
        Assert.Equal(6f, spawner.timeOut);
        Host.Run(0.2f);
        Assert.Equal(11f, spawner.timeOut);
    }

    [Fact]
    public void RainFollowsItsCloudUntilShellsBreakIt()
    {
        Host.Reset();
        Host.Seed(1);
        Cloud_Object cloud = null;
        Follow_M rain = null;
        Host.Build(() =>
        {
            cloud = Prop<Cloud_Object>(typeof(Rigidbody), typeof(AudioSource));
            // Turned 180 degrees, the cloud moves toward -z, so after 1 second at speed 10 it
            // stands at about z = -10.
            cloud.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            cloud.speed = 10f;
            cloud.Cloud_Drop_Z = -1000;
            cloud.objectHP = 2;
            rain = cloud.Enemy.AddComponent<Follow_M>();
            rain.CLOUD = cloud.gameObject;
            rain.offset = new Vector3(0f, -5f, 0f);
        });
        Host.Run(1f);
        Assert.Equal(-10f, cloud.transform.position.z, 1);
        Assert.Equal(cloud.transform.position + rain.offset, rain.transform.position);
        Assert.Equal(new[] { "kaze" }, Host.Sounds);

        // With objectHP 2, two Shell entries destroy the cloud within half a second. The rain then
        // marks CLOUD_live false and stays where it last was.
        Host.Trigger(cloud.gameObject, new GameObject("Shell") { tag = "Shell" });
        Host.Trigger(cloud.gameObject, new GameObject("Shell") { tag = "Shell" });
        Vector3 left = rain.transform.position;
        Host.Run(0.5f);
        Assert.True(cloud == null);
        Assert.False(rain.CLOUD_live);
        Assert.Equal(left, rain.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TrainFollowsItsLeadAndTurnsAtEachWaypoint()
    {
        Host.Reset();
        var lead = new GameObject("Lead");
        lead.transform.position = new Vector3(0f, 0f, 50f);
        var train = new GameObject("Train").AddComponent<Follow_Train>();
        train.m_target = lead.transform;
        for (int i = 0; i <= 9; i++)
        {
            var point = new GameObject("DestPoint_" + i);
            point.transform.position = new Vector3(10f * i, 0f, 100f);
            Set(train, point.name, point.transform);
        }
        Host.Run(1f);
        // After 1 second the train has moved toward the lead at z = 50 without reaching it.
        Assert.InRange(train.transform.position.z, 1f, 49f);

        // Entering waypoint 3 turns the train to face waypoint 4.
        Host.Trigger(train.gameObject, GameObject.Find("DestPoint_3"));
        Assert.Equal((train.DestPoint_4.position - train.transform.position).normalized, train.transform.forward);
    }

    [Theory]
    [InlineData(typeof(Heri), 0f, 1f, 0f)]
    [InlineData(typeof(Heri_T4), 1f, 0f, 0f)]
    public void RotorsSpin270DegreesASecond(Type type, float x, float y, float z)
    {
        Host.Reset();
        var rotor = new GameObject("Rotor", type);
        Host.Run(0.5f);
        // In 0.5 seconds at 270 degrees a second the rotor turns 135 degrees: about y for Heri and
        // about x for Heri_T4.
        Assert.Equal(Quaternion.Euler(new Vector3(x, y, z) * 135f), rotor.transform.rotation);
    }

    [Fact]
    public void WaterDragsTaggedBodiesOnlyWhileTheyAreIn()
    {
        Host.Reset();
        var water = new GameObject("Water").AddComponent<Water_Drag>();
        water.waterDrag = 5f;
        var tank = new GameObject("Tank", typeof(Rigidbody)) { tag = "Enemy" }.GetComponent<Rigidbody>();
        var shell = new GameObject("Shell", typeof(Rigidbody)) { tag = "Shell" }.GetComponent<Rigidbody>();
        Host.Frame();

        Host.Trigger(water.gameObject, tank.gameObject);
        Host.Trigger(water.gameObject, shell.gameObject);
        // Only the Enemy-tagged tank is slowed, with drag equal to waterDrag and angular drag of
        // 10. The Shell body keeps a drag of 0.
        Assert.Equal(new[] { 5f, 10f, 0f }, new[] { tank.drag, tank.angularDrag, shell.drag });
        Host.Trigger(water.gameObject, tank.gameObject, Contact.Exit);
        // On exit the tank's drag returns to 0 and its angular drag to 0.05.
        Assert.Equal(new[] { 0f, 0.05f }, new[] { tank.drag, tank.angularDrag });
    }

    [Fact]
    public void HorseDeadMessageBlowsUpItsReceiver()
    {
        Host.Reset();
        var rider = Prop<MessageDestroy>(typeof(AudioSource));
        Host.Frame();

        // The message alone triggers the effect clone and the "bomb2" sound, and the receiver is
        // destroyed within a second.
        rider.SendMessage("HorseDeadMessage");
        Assert.NotNull(GameObject.Find("effectPrefab2(Clone)"));
        Assert.Equal(new[] { "bomb2" }, Host.Sounds);
        Host.Run(1f);
        Assert.True(rider == null);
    }
}
