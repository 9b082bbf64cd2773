using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using UnityStandardAssets.Utility;
using Xunit;

public class ScriptTests : World
{
    static GameObject Make(string name, Vector3 position = default(Vector3), GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.position = position;
        return obj;
    }

    [Fact]
    public void TitleScenerySlidesRespawnsAndStopsOnItsThirdCrossing()
    {
        TitleScript title = Make("Title", new Vector3(20, 0, 5)).AddComponent<TitleScript>();
        title.goingLeftOrRight = true;
        Host.Wait(4.6f);
        Assert.InRange(title.transform.position.x, 29, 40);
        Host.Wait(60);
        Assert.Equal(0, title.speed);
        Assert.InRange(title.transform.position.x, -8, -3);

        // A rightward mover slows towards the same point from the other side, and stops.
        TitleScript rightward = Make("Rightward", new Vector3(-20, 0, 5)).AddComponent<TitleScript>();
        Host.Wait(60);
        Assert.Equal(0, rightward.speed);
        Assert.InRange(rightward.transform.position.x, -13, -8);
    }

    [Fact]
    public void TheIntroImageSlidesUpOffScreenOnceARun()
    {
        Canvas canvas = Make("Canvas").AddComponent<Canvas>();
        canvas.gameObject.AddComponent<RectTransform>().rect = new Rect(0, 0, 800, 600);
        GameObject intro = Make("Intro");
        intro.AddComponent<Image>();
        intro.AddComponent<FadeInScript>().canvas = canvas;
        Host.Wait(0.5f);
        Assert.NotEqual(0, intro.transform.position.y);
        Host.Wait(0.6f);
        Assert.Equal(600, intro.transform.position.y);
        Assert.Null(intro.GetComponent<FadeInScript>());

        GameObject again = Make("Again");
        again.AddComponent<FadeInScript>().canvas = canvas;
        Host.Wait(0.1f);
        Assert.False(again);
    }

    [Fact]
    public void OneMusicObjectOutlivesSceneLoadsAndTakesALaterClip()
    {
        AudioClip[] clips = { new AudioClip(), new AudioClip() };
        PlayerLoop.SetScenes(new[] { "One", "Two" }, name =>
        {
            GameObject music = Make("Music");
            music.AddComponent<AudioSource>().clip = clips[name == "One" ? 0 : 1];
            music.AddComponent<MusicSingleton>();
        });
        PlayerLoop.LoadScene("One");
        MusicSingleton first = MusicSingleton.Instance;
        Application.LoadLevel("One");
        Host.Wait(0.1f);
        Application.LoadLevel(1);
        Host.Wait(0.1f);
        Assert.Same(first, Object.FindObjectsOfType<MusicSingleton>().Single());
        Assert.Same(clips[1], first.GetComponent<AudioSource>().clip);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AnEventSystemIsAddedOnlyWhereNoneIs()
    {
        Make("Checker").AddComponent<EventSystemChecker>();
        GameObject events = Object.FindObjectOfType<EventSystem>().gameObject;
        Assert.True(events.GetComponent<StandaloneInputModule>().forceModuleActive);
        Assert.NotNull(events.GetComponent<TouchInputModule>());
        Make("Checker").AddComponent<EventSystemChecker>();
        Assert.Single(Object.FindObjectsOfType<EventSystem>());
    }

    [Fact]
    public void TheTrackerClosesInOnThePlayerAndPansAlongItsOwnX()
    {
        PlayerCamTrackerScript tracker = Make("Tracker").AddComponent<PlayerCamTrackerScript>();
        tracker.playerBody = Make("Player", new Vector3(0, 0, 10));
        PlayerLoop.Step(0.1f);
        Assert.Equal(0.85f, tracker.transform.position.z, 4);
        Host.Wait(20);
        Vector3 gap = tracker.playerBody.transform.position - tracker.transform.position;
        Assert.InRange(gap.sqrMagnitude, 0.19f, 0.2f);

        tracker.transform.rotation = Quaternion.Euler(0, 90, 0);
        Vector3 before = tracker.transform.position;
        Input.SetAxis("Horizontal", 1);
        PlayerLoop.Step(0.1f);
        Vector3 moved = tracker.transform.position - before;
        Assert.Equal(-2, moved.z, 4);
        Assert.Equal(0, moved.x, 4);
    }

    [Fact]
    public void TheTestDriverPushesTheRobotByTheFirstKeyHeld()
    {
        GameObject robot = Make("Robot");
        Rigidbody body = robot.AddComponent<Rigidbody>();
        Make("Driver").AddComponent<RobotTestScript>().robotBody = robot;
        Input.Press("UpArrow");
        Input.Press("LeftArrow");
        PlayerLoop.Step(0.1f);
        Input.Release("LeftArrow");
        PlayerLoop.Step(0.1f);
        Input.Release("UpArrow");
        PlayerLoop.Step(0.1f);
        Input.Press("Space");
        PlayerLoop.Step(0.1f);
        Assert.Equal(new[] { new Vector3(-100, 0, 0), new Vector3(0, 0, 100), new Vector3(0, 100, 0) }, body.forces);
    }

    [Fact]
    public void TheResetButtonReloadsTheScene()
    {
        PlayerLoop.SetScenes(new[] { "Game" }, name => Make("Reset").AddComponent<ForcedReset>());
        PlayerLoop.LoadScene("Game");
        GameObject first = GameObject.Find("Reset");
        Host.Wait(0.1f);
        Assert.Same(first, GameObject.Find("Reset"));
        Input.Press("ResetObject");
        PlayerLoop.Step(0.1f);
        Assert.False(first);
        Assert.NotNull(GameObject.Find("Reset"));
    }

    [Fact]
    public void AnExplosionPushesEachBodyInRangeOnceAFrameAfterItStarts()
    {
        GameObject explosion = Make("Explosion");
        explosion.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
        explosion.AddComponent<ExplosionPhysicsForce>();
        GameObject near = Make("Near", new Vector3(5, 0, 0)), far = Make("Far", new Vector3(21, 0, 0));
        foreach (GameObject obj in new[] { near, near, far })
            obj.AddComponent<BoxCollider>();
        Make("Static", new Vector3(1, 0, 0)).AddComponent<BoxCollider>();
        near.AddComponent<Rigidbody>();
        far.AddComponent<Rigidbody>();
        PlayerLoop.Step(0.1f);
        Assert.Empty(near.GetComponent<Rigidbody>().forces);
        Host.Wait(0.2f);
        Vector3 push = near.GetComponent<Rigidbody>().forces.Single();
        Assert.True(push.x > 0 && push.y > 0);
        Assert.Empty(far.GetComponent<Rigidbody>().forces);
    }

    [Fact]
    public void ExtinguishStopsEveryEmissionUnderIt()
    {
        GameObject fire = Make("Fire");
        ParticleSystem[] systems = { fire.AddComponent<ParticleSystem>(), Make("Sparks", default(Vector3), fire).AddComponent<ParticleSystem>() };
        ExtinguishableParticleSystem extinguishable = fire.AddComponent<ExtinguishableParticleSystem>();
        PlayerLoop.Step(0.1f);
        extinguishable.Extinguish();
        Assert.All(systems, s => Assert.False(s.enableEmission));
    }

    [Fact]
    public void FireLightFlickersAboveItsParentUntilPutOut()
    {
        GameObject light = Make("Light", new Vector3(0, 1, 0), Make("Fire", new Vector3(3, 5, 0)));
        Light lamp = light.AddComponent<Light>();
        FireLight fire = light.AddComponent<FireLight>();
        var seen = new List<float>();
        for (int i = 0; i < 120; i++)
        {
            PlayerLoop.Step(1 / 60f);
            seen.Add(lamp.intensity);
            Vector3 offset = light.transform.position - new Vector3(3, 6, 0);
            Assert.True(System.Math.Abs(offset.x) <= 0.501f && System.Math.Abs(offset.y) <= 0.501f && System.Math.Abs(offset.z) <= 0.501f);
        }
        Assert.All(seen, i => Assert.InRange(i, 0, 2));
        Assert.True(seen.Distinct().Count() > 60);

        fire.Extinguish();
        Vector3 stopped = light.transform.position;
        Host.Wait(0.5f);
        Assert.False(lamp.enabled);
        Assert.Equal(seen.Last(), lamp.intensity);
        Assert.Equal(stopped, light.transform.position);
    }

    [Fact]
    public void TheMultiplierScalesItsSystemsThenReplaysThem()
    {
        GameObject smoke = Make("Smoke");
        smoke.AddComponent<ParticleSystemMultiplier>().multiplier = 3;
        ParticleSystem[] systems = { smoke.AddComponent<ParticleSystem>(), Make("Puff", default(Vector3), smoke).AddComponent<ParticleSystem>() };
        PlayerLoop.Step(0.1f);
        Assert.All(systems, s => Assert.Equal((3f, 15f, 10f, true), (s.startSize, s.startSpeed, s.startLifetime, s.isPlaying)));
    }

    [Fact]
    public void SmokePlaysOneOfItsClips()
    {
        GameObject smoke = Make("Smoke");
        AudioSource sound = smoke.AddComponent<AudioSource>();
        AudioClip[] clips = { new AudioClip(), new AudioClip() };
        smoke.AddComponent<SmokeParticles>().extinguishSounds = clips;
        PlayerLoop.Step(0.1f);
        Assert.Contains(sound.clip, clips);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void TheFollowerKeepsItsOffsetFromTheTarget()
    {
        GameObject target = Make("Target", new Vector3(1, 2, 3));
        FollowTarget follower = Make("Follower").AddComponent<FollowTarget>();
        follower.target = target.transform;
        PlayerLoop.Step(0.1f);
        Assert.Equal(new Vector3(1, 9.5f, 3), follower.transform.position);
        target.transform.position = new Vector3(-4, 0, 8);
        PlayerLoop.Step(0.1f);
        Assert.Equal(new Vector3(-4, 7.5f, 8), follower.transform.position);
    }

    [Fact]
    public void ABobCycleRisesToItsAmountFallsBackAndEndsAtZero()
    {
        var bob = new LerpControlledBob { BobDuration = 0.5f, BobAmount = 2 };
        var cycle = bob.DoBobCycle();
        var offsets = new List<float>();
        bool more = true;
        while (more)
        {
            PlayerLoop.Step(0.125f);
            more = cycle.MoveNext();
            offsets.Add(bob.Offset());
        }
        Assert.Equal(new[] { 0, 0.5f, 1, 1.5f, 2, 1.5f, 1, 0.5f, 0 }, offsets);
    }
}
