/*
 * Checks small sound and effect scripts: the bird and helicopter cues, the skybox set at start, a
 * ball trail tied to speed, and particle cubes that play only while touching a tagged surface.
 * Objects are made inside Host.Build or directly. Frames or seconds are then stepped, and
 * Host.Sounds, RenderSettings and component flags are read.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

// Sound and effects (BGMSound is tested with HOME).
public class SoundTests
{
    [Fact]
    public void BirdsAndHelicoptersSoundOnCueTheSkyIsSetAndFastBallsTrail()
    {
        Host.Reset();
        HeliSound heli = null;
        Rigidbody ball = null;
        Host.Build(() =>
        {
            var bird = new GameObject("Bird", typeof(AudioSource), typeof(BirdSound)).GetComponent<BirdSound>();
            bird.Bird = Host.Asset<AudioClip>("Bird");
            // StartTime 2 sets when the bird clip should play. It is checked below at 1.9 s and
            // again after another 0.1 s.
            bird.StartTime = 2;
            heli = new GameObject("Heli", typeof(AudioSource), typeof(HeliSound)).GetComponent<HeliSound>();
            heli.Sound = Host.Asset<AudioClip>("Heli");
            ball = new GameObject("Ball", typeof(Rigidbody), typeof(TrailRenderer), typeof(BallTrail)).GetComponent<Rigidbody>();
            ball.velocity = new Vector3(0f, 0f, 5f);
            new GameObject("Sky", typeof(UpdateSkybox));
        });
        Host.Frame();
        Assert.Equal("Skybox/Cubemap", RenderSettings.skybox.shader.name);
        Assert.Equal(DefaultReflectionMode.Custom, RenderSettings.defaultReflectionMode);
        var trail = ball.GetComponent<TrailRenderer>();
        // At a speed of 5 the trail stays off, and once the speed is 7 it is on, so the switch
        // lies between those speeds.
        Assert.False(trail.enabled);
        ball.velocity = new Vector3(0f, 0f, 7f);
        Host.Frame();
        Assert.True(trail.enabled);

        // Only the Player-tagged trigger plays the helicopter clip. The Enemy-tagged one adds
        // nothing.
        Host.Trigger(heli.gameObject, new GameObject("Tank") { tag = "Enemy" });
        Host.Trigger(heli.gameObject, new GameObject("Tank") { tag = "Player" });
        Assert.Equal(new[] { "Heli" }, Host.Sounds);
        Host.Run(1.9f);
        Assert.Equal(new[] { "Heli" }, Host.Sounds);
        // The Bird clip must appear only in this last 0.1 s, not during the 1.9 s before it.
        Host.Run(0.1f);
        Assert.Equal(new[] { "Heli", "Bird" }, Host.Sounds);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(typeof(CubeParticle), "Water", false)]
    [InlineData(typeof(CubeParticle_Ground), "Ground", true)]
    public void ParticlesPlayOnlyWhileTouchingTheirSurface(Type type, string surface, bool collision)
    {
        Host.Reset();
        var cube = new GameObject("Cube", typeof(ParticleSystem), type);
        var particle = cube.GetComponent<ParticleSystem>();
        particle.Play();
        Host.Frame();
        // Play was called, yet after one frame the system is stopped. The script must stop it
        // while nothing is touching.
        Assert.False(particle.isPlaying);

        Action<string, Contact> touch = (tag, phase) =>
        {
            var other = new GameObject(tag) { tag = tag };
            if (collision) Host.Collide(cube, other, phase);
            else Host.Trigger(cube, other, phase);
        };
        // An Untagged contact must not start the particles. Only the stage's own surface tag does,
        // and its Exit stops them again.
        touch("Untagged", Contact.Enter);
        Assert.False(particle.isPlaying);
        touch(surface, Contact.Enter);
        Assert.True(particle.isPlaying);
        touch(surface, Contact.Exit);
        Assert.False(particle.isPlaying);
    }
}
