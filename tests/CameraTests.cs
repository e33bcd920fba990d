/*
 * Drives the camera scripts and the Canvas_Out radar overlay through the Host scene loop and
 * checks where each one ends up. Every test calls Host.Reset, builds its objects and wires their
 * targets inside the Host.Build callback, then advances time with Host.Frame or Host.Run before
 * asserting positions or flags. Expected positions are written as the starting offsets of the
 * layout plus fixed shifts, so each assertion can be checked by adding up the numbers in it.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The cameras and the radar overlay.
public class CameraTests
{
    /// <summary>
    /// Creates a named object with the given components and places it in world space; every camera
    /// offset these tests expect is measured from the position passed here.
    /// </summary>
    static GameObject At(string name, Vector3 position, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    // A 800 x 600 canvas with a 40 x 40 radar icon, a main camera looking along +z from main, and a
    // square 90-degree radar camera at the origin looking along +z.
    static Canvas_Out Radar(Transform target, GameObject main)
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(800f, 600f);
        var icon = new GameObject("Icon", typeof(RectTransform), typeof(RawImage));
        icon.transform.SetParent(canvas.transform, false);
        ((RectTransform)icon.transform).sizeDelta = new Vector2(40f, 40f);
        // The radar camera sits at the world origin. At 90 degrees, a point at depth 10 falls
        // inside its view for x and y between -10 and 10, and the radar theory uses this to turn
        // its viewport inputs into world positions.
        var radar = new GameObject("Rader Camera", typeof(Camera)).GetComponent<Camera>();
        radar.fieldOfView = 90f;
        radar.pixelWidth = radar.pixelHeight = 100;
        // All four links are set on the returned component before Host advances a frame. These are
        // the target, the main camera whose view the first test moves the enemy out of, the radar
        // camera and the icon.
        var overlay = canvas.AddComponent<Canvas_Out>();
        overlay.target = target;
        overlay.targetCamera = main.GetComponent<Camera>();
        overlay.RaderCamera = radar;
        overlay.icon = icon.GetComponent<RawImage>();
        return overlay;
    }

    [Fact]
    public void CamerasFollowThePlayerAndTheRadarIconShowsOnlyForAnEnemyOffScreen()
    {
        Host.Reset();
        GameObject player = null, main = null, sub = null, enemy = null;
        Follow_time follower = null;
        Canvas_Out overlay = null;
        Host.Build(() =>
        {
            player = new GameObject("Player", typeof(Rigidbody));
            main = At("Main Camera", new Vector3(0f, 10f, -40f), typeof(Camera), typeof(ChaseCamera));
            main.GetComponent<ChaseCamera>().target = player;
            sub = At("Sub Camera", new Vector3(5f, 80f, 0f), typeof(Camera), typeof(Sub_Camera_XZ2));
            sub.GetComponent<Sub_Camera_XZ2>().target = player;
            follower = At("Follower", Vector3.zero, typeof(Follow_time)).GetComponent<Follow_time>();
            follower.m_target = player.transform;
            enemy = At("Enemy", new Vector3(0f, 0f, 100f));
            overlay = Radar(enemy.transform, main);
        });
        // At 20 units per second along z, the 2 seconds of Run put the player at z 40, which the
        // first assertion checks to whole units.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
        Host.Run(2f);

        Vector3 p = player.transform.position;
        Assert.Equal(40f, p.z, 0);
        // The main and sub cameras must keep exactly the offsets they started with from the player
        // at the origin: (0, 10, -40) and (5, 80, 0).
        Assert.Equal(p + new Vector3(0f, 10f, -40f), main.transform.position);
        Assert.Equal(p + new Vector3(5f, 80f, 0f), sub.transform.position);
        // The follower must lag behind, ending strictly between its start at z 0 and the player,
        // with one unit of margin on each side.
        Assert.InRange(follower.transform.position.z, 1f, p.z - 1f);
        // The enemy at z 100 lies straight ahead of the main camera, now at (0, 10, 0), so the
        // icon stays off. Moved 500 to the side, it leaves that view, and one frame turns the icon
        // on.
        Assert.False(overlay.icon.enabled);
        enemy.transform.position = new Vector3(500f, 0f, 100f);
        Host.Frame();
        Assert.True(overlay.icon.enabled);
        Assert.Empty(Host.Errors);
    }

    // The canvas less half the icon on each side spans x -380..380 and y -280..280.
    [Theory]
    [InlineData(0.8f, 1.5f, 0.97f, 1f)]
    [InlineData(0.2f, 0.6f, 0.03f, 0.6f)]
    [InlineData(0.5f, -0.4f, 0.5f, 0.1f)]
    [InlineData(1.4f, 0.6f, 1f, 0.1f)]
    public void RadarIconSnapsToTheSidesOrSitsLowInsideTheCanvas(float x, float y, float iconX, float iconY)
    {
        Host.Reset();
        Canvas_Out overlay = null;
        Host.Build(() =>
        {
            // x and y are the target's viewport coordinates on the radar camera, whose view spans
            // -10..10 at depth 10. For example, x 0.8 becomes 20 * 0.3 = 6, which lands at
            // viewport 0.5 + 6 / 20 = 0.8.
            var target = At("Enemy", new Vector3(20f * (x - 0.5f), 20f * (y - 0.5f), 10f));
            // The main camera, 1000 units to the side and looking along +z, sees none of these
            // targets, so the icon must be enabled in every row.
            overlay = Radar(target.transform, At("Main Camera", new Vector3(1000f, 0f, 0f), typeof(Camera)));
        });
        Host.Frame();

        Assert.True(overlay.icon.enabled);
        Vector2 at = overlay.icon.rectTransform.anchoredPosition;
        // iconX and iconY are fractions of the 760 x 560 inner span. The first row expects x =
        // -380 + 760 * 0.97 = 357.2, and a y input of 1.5 held at the top edge, 280.
        Assert.Equal(-380f + 760f * iconX, at.x, 2);
        Assert.Equal(-280f + 560f * iconY, at.y, 2);
    }

    [Fact]
    public void StageCameraZoomsInPullsBackPastDeepZAndGlidesToAnEnemyAfterTheBoss()
    {
        Host.Reset();
        GameObject player = null;
        ChaseCamera_N_Stage cam = null;
        Host.Build(() =>
        {
            player = new GameObject("Player", typeof(Rigidbody));
            At("Tank", new Vector3(50f, 0f, 300f)).tag = "Enemy";
            // Grayscale is added so the test can read whether the grey effect is on. Deep_x and
            // Deep_z of 100 and a Start_offset_Y of 20 are the values the later asserts are
            // measured against.
            cam = At("Main Camera", new Vector3(0f, 30f, -40f), typeof(Camera), typeof(Grayscale), typeof(ChaseCamera_N_Stage)).GetComponent<ChaseCamera_N_Stage>();
            cam.target = player;
            cam.Deep_x = 100f;
            cam.Deep_z = 100f;
            cam.Start_offset_Y = 20;
        });
        // On the first frame the camera must already be above 45, well over its placed height of
        // 30, and the grey effect must be off.
        Host.Frame();
        Assert.True(cam.transform.position.y > 45f);
        Assert.False(cam.GetComponent<Grayscale>().enabled);

        // After 10 seconds Start_Zoom must be cleared, and the camera must have settled within one
        // unit above its base height of 30.
        Host.Run(10f);
        Assert.False(cam.Start_Zoom);
        Assert.InRange(cam.transform.position.y, 30f, 31f);
        // At z 150 the player is past Deep_z of 100. The camera is then expected to trail by 60
        // instead of its base 40, ending at z 90.
        player.transform.position = new Vector3(0f, 0f, 150f);
        Host.Run(10f);
        Assert.Equal(150f - 60f, cam.transform.position.z, 1);

        // After the boss the camera leaves the player and glides at its height toward the enemy
        // (its shared yVelocity lets it stop short).
        Vector3 before = cam.transform.position, enemy = new Vector3(50f, before.y, 300f);
        // Both messages go out before the player is moved 500 away, so a camera still following
        // the player would fail the distance check below.
        cam.SendMessage("GrayONMessage");
        cam.SendMessage("BOSSDeadMessage");
        player.transform.position = new Vector3(-500f, 0f, 0f);
        Host.Run(10f);
        Assert.True(cam.GetComponent<Grayscale>().enabled);
        Assert.Equal(before.y, cam.transform.position.y, 3);
        // Only closing to under 60 percent of the starting distance is required, not reaching the
        // enemy.
        Assert.True(Vector3.Distance(cam.transform.position, enemy) < Vector3.Distance(before, enemy) * 0.6f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BossCameraShiftsFromItsBaseOffsetTowardTheBossUntilItDies()
    {
        Host.Reset();
        GameObject boss = null;
        ChaseCamera_XZ cam = null;
        Host.Build(() =>
        {
            // The boss starts 100 to the side and 20 ahead of the player at the origin. The camera
            // is expected to move 20 along x from its base of 10, to 30.
            boss = At("BOSS", new Vector3(100f, 0f, 20f));
            cam = At("Main Camera", new Vector3(10f, 30f, -40f), typeof(Camera), typeof(Grayscale), typeof(ChaseCamera_XZ)).GetComponent<ChaseCamera_XZ>();
            cam.target = new GameObject("Player", typeof(Rigidbody));
            cam.BOSS = boss;
        });
        Host.Run(10f);
        Assert.Equal(10f + 20f, cam.transform.position.x, 1);

        // With the boss 60 behind the player, the camera is expected 70 further back than its base
        // z of -40, at -110.
        boss.transform.position = new Vector3(0f, 0f, -60f);
        Host.Run(10f);
        Assert.Equal(-40f - 70f, cam.transform.position.z, 1);

        // After the boss the camera no longer follows the player and keeps its height.
        Vector3 before = cam.transform.position;
        // Once the boss is dead, the player is moved 500 away. The camera must keep its height of
        // 30 and drift no more than 20 units over 10 seconds.
        cam.SendMessage("BOSSDeadMessage");
        cam.target.transform.position = new Vector3(500f, 0f, 0f);
        Host.Run(10f);
        Assert.Equal(30f, cam.transform.position.y, 3);
        Assert.InRange(Vector3.Distance(cam.transform.position, before), 0f, 20f);
        Assert.Empty(Host.Errors);
    }

    // Aside, ahead, behind and ahead again: each camera ends at its base offset, also with a base x of
    // 0, which its ease back from the side shift never lands on exactly.
    [Theory]
    [InlineData(10f)]
    [InlineData(0f)]
    public void VsCamerasShiftFromTheirBaseOffsetsWhenTheOtherPlayerIsSteeplyAsideOrBehind(float baseX)
    {
        Host.Reset();
        GameObject p1 = null, p2 = null, cam1 = null, cam2 = null;
        Host.Build(() =>
        {
            p1 = At("Player1", Vector3.zero);
            p2 = At("Player2", new Vector3(0f, 0f, 100f));
            // Camera1 sits 40 behind Player1, and Camera2 sits 40 beyond Player2 at z 100, so the
            // two keep opposite offsets along z.
            cam1 = At("Camera1", new Vector3(baseX, 30f, -40f), typeof(Camera), typeof(ChaseCamera_XZ_VS));
            cam2 = At("Camera2", new Vector3(baseX, 30f, 140f), typeof(Camera), typeof(ChaseCamera_XZ_VS2));
            cam1.GetComponent<ChaseCamera_XZ_VS>().Player1 = cam2.GetComponent<ChaseCamera_XZ_VS2>().Player1 = p1;
            cam1.GetComponent<ChaseCamera_XZ_VS>().Player2 = cam2.GetComponent<ChaseCamera_XZ_VS2>().Player2 = p2;
        });
        Host.Frame();
        // Player2 is moved 100 to the side and only 20 ahead. Camera1 is then expected to shift
        // +20 in x, and Camera2, which tracks Player2 at x 100, to shift -20, ending at 100 +
        // baseX - 20.
        p2.transform.position = new Vector3(100f, 0f, 20f);
        Host.Run(10f);
        Assert.Equal(baseX + 20f, cam1.transform.position.x, 1);
        Assert.Equal(100f + baseX - 20f, cam2.transform.position.x, 1);

        // Returning Player2 to its start for 20 seconds lets both cameras settle before the behind
        // case, so that shift is measured from rest.
        p2.transform.position = new Vector3(0f, 0f, 100f);
        Host.Run(20f);
        // With Player2 at z -60, behind Player1, Camera1 is expected 70 back from its base, at
        // -110, and Camera2 at -60 + 40 + 70 = 50.
        p2.transform.position = new Vector3(0f, 0f, -60f);
        Host.Run(10f);
        Assert.Equal(-40f - 70f, cam1.transform.position.z, 1);
        Assert.Equal(-60f + 40f + 70f, cam2.transform.position.z, 1);

        p2.transform.position = new Vector3(0f, 0f, 100f);
        Host.Run(20f);
        // Both cameras must end within 0.05 of their starting positions; the baseX 0 row checks
        // this where the base x is zero.
        Assert.InRange(Vector3.Distance(new Vector3(baseX, 30f, -40f), cam1.transform.position), 0f, 0.05f);
        Assert.InRange(Vector3.Distance(new Vector3(baseX, 30f, 140f), cam2.transform.position), 0f, 0.05f);
    }

    // Back from the pull-back to a layout that is not steep, ahead or just behind, or steep behind,
    // z eases in; a side shift holds.
    [Theory]
    [InlineData(0f, 100f, 10f, 10f)]
    [InlineData(0f, -5f, 10f, 10f)]
    [InlineData(-100f, -20f, -10f, 30f)]
    public void VsCamerasEaseBackFromThePullBack(float x2, float z2, float x1Offset, float x2Offset)
    {
        Host.Reset();
        GameObject p2 = null, cam1 = null, cam2 = null;
        Host.Build(() =>
        {
            var p1 = At("Player1", Vector3.zero);
            p2 = At("Player2", new Vector3(0f, 0f, -60f));
            // Player2 starts 60 behind, with Camera2 40 beyond it at z -20, so the 10 seconds of
            // Run put both cameras into the pull-back before Player2 moves.
            cam1 = At("Camera1", new Vector3(10f, 30f, -40f), typeof(Camera), typeof(ChaseCamera_XZ_VS));
            cam2 = At("Camera2", new Vector3(10f, 30f, -20f), typeof(Camera), typeof(ChaseCamera_XZ_VS2));
            cam1.GetComponent<ChaseCamera_XZ_VS>().Player1 = cam2.GetComponent<ChaseCamera_XZ_VS2>().Player1 = p1;
            cam1.GetComponent<ChaseCamera_XZ_VS>().Player2 = cam2.GetComponent<ChaseCamera_XZ_VS2>().Player2 = p2;
        });
        Host.Run(10f);
        p2.transform.position = new Vector3(x2, 0f, z2);
        Host.Frame();
        // One frame after the move both are still pulled back: Camera1 more than 100 behind
        // Player1, and Camera2 more than 100 past Player2.
        Assert.True(cam1.transform.position.z < -100f && cam2.transform.position.z - z2 > 100f);
        Host.Run(20f);
        // Rows one and two expect the base x of 10 for both cameras. In row three, steeply behind
        // to the left, Camera1 holds x -10, and Camera2 holds an offset of 30 from Player2 at x
        // -100, ending at -70.
        Assert.InRange(Vector3.Distance(new Vector3(x1Offset, 30f, -40f), cam1.transform.position), 0f, 0.05f);
        Assert.InRange(Vector3.Distance(new Vector3(x2 + x2Offset, 30f, z2 + 40f), cam2.transform.position), 0f, 0.05f);
    }

    [Fact]
    public void SubCameraStepsAsideForABossFarToTheSideAndRestsWithoutOne()
    {
        Host.Reset();
        GameObject boss = null;
        Sub_Camera_XZ cam = null;
        Host.Build(() =>
        {
            boss = At("BOSS", new Vector3(100f, 0f, 10f));
            cam = At("Sub Camera", new Vector3(0f, 20f, -10f), typeof(Camera), typeof(Sub_Camera_XZ)).GetComponent<Sub_Camera_XZ>();
            cam.target = new GameObject("Player");
            cam.BOSS = boss;
            // With the boss 100 to the side, one frame moves the camera by exactly deltaX, from x
            // 0 to 15.
            cam.deltaX = 15f;
        });
        Host.Frame();
        Assert.Equal(new Vector3(15f, 20f, -10f), cam.transform.position);

        // Unity carries out Destroy at the end of the frame, so two frames are run before the
        // camera is checked back at its placed (0, 20, -10).
        Object.Destroy(boss);
        Host.Frame(2);
        Assert.Equal(new Vector3(0f, 20f, -10f), cam.transform.position);
    }

    // Toward a boss far to the left ahead, or far aside or behind, it eases over and stays there.
    [Theory]
    [InlineData(-100f, 10f, -15f, -10f)]
    [InlineData(100f, -10f, 15f, -10f)]
    [InlineData(-100f, -10f, -15f, -10f)]
    [InlineData(0f, -100f, 0f, -40f)]
    public void SubCameraReachesItsShiftForABossAsideOrBehind(float bossX, float bossZ, float x, float z)
    {
        Host.Reset();
        Sub_Camera_XZ cam = null;
        Host.Build(() =>
        {
            cam = At("Sub Camera", new Vector3(0f, 20f, -10f), typeof(Camera), typeof(Sub_Camera_XZ)).GetComponent<Sub_Camera_XZ>();
            cam.target = new GameObject("Player");
            // deltaX of 15 and deltaZ of -30 set the shifts. A boss to the left gives x -15 and
            // one to the right +15, while a boss 100 straight behind moves only z, from -10 by -30
            // to -40.
            cam.BOSS = At("BOSS", new Vector3(bossX, 0f, bossZ));
            cam.deltaX = 15f;
            cam.deltaZ = -30f;
        });
        Host.Run(5f);
        Assert.Equal(x, cam.transform.position.x, 2);
        Assert.Equal(z, cam.transform.position.z, 2);
    }
}
