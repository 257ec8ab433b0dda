/*
 * Drives whole scenes through Play and Host and checks the ending: the epilogue's fade into the
 * credits and the return to the menu, skipping the credits with Space, a full run from menu back
 * to menu, the example wheel's spin and motion shading, and the material cache keyed by shader.
 * Each test begins with Play.Start, which resets the Host and clears the log. Times are the sums
 * of consecutive Play.Run calls.
 */
using System;
using UnityEngine;
using Xunit;

public class EndingTests
{
    [Fact]
    public void EpilogueFadesToTheCreditsAndLeavesAtTheMenu()
    {
        Play.Start(4);
        EpilogueManager epilogue = Play.Find<EpilogueManager>();
        AudioSource music = epilogue.MusicObject.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // 24.98 s leaves no trigger and 0.02 s more brings one, so the fade fires at 25 s of
        // epilogue time.
        Play.Run(24.98f);
        Assert.Empty(epilogue.CanvasAnim.triggers);
        Play.Run(0.02f);
        Assert.Equal(new[] { "BlackPanelFade" }, epilogue.CanvasAnim.triggers.ToArray());
        Play.Run(0.98f);
        Assert.Equal(4, Host.ActiveScene);
        // The credits scene 5 loads between 25.98 and 26 s, one second after the fade trigger.
        Play.Run(0.02f);
        Assert.Equal(5, Host.ActiveScene);
        // The epilogue object and its music outlive the load into scene 5.
        Assert.True(epilogue && music.isPlaying);
        // Return in the credits goes to the menu and destroys the epilogue.
        Play.Run(0.04f, KeyCode.Return);
        Assert.Equal(0, Host.ActiveScene);
        Assert.False(epilogue);
    }

    [Fact]
    public void SpaceSkipsToTheCreditsAndTheCrashRingingStops()
    {
        Play.Start(0);
        // The menu starts first so a MusicManager exists, then scene 3 is started directly.
        Host.Start(3);
        AudioSource ringing = Play.Find<MusicManager>().GetComponent<AudioSource>();
        Assert.Contains("AudioSource MusicManager plays", Play.Log);
        // Within one frame of scene 3, the sound playing through the MusicManager's source stops.
        Play.Run(0.02f);
        Assert.False(ringing.isPlaying);
        Play.Run(1f, KeyCode.Space);
        Assert.Equal(5, Host.ActiveScene);
        // After 27 s more and another Space, scene 5 still has loaded only once, and no fade
        // trigger is logged on this path.
        Play.Run(27f);
        Play.Run(0.1f, KeyCode.Space);
        Assert.Equal(1, Play.Count("Scene 5 loaded"));
        Assert.DoesNotContain("Animator Canvas: trigger BlackPanelFade", Play.Log);
    }

    [Fact]
    public void APlayedThroughRunRestartsAtTheMenuWithOneMusicManager()
    {
        Play.Start(0);
        GameObject first = GameObject.FindGameObjectWithTag("MusicManager");
        // Return, then 4 s, is enough for scene 1 to load.
        Play.Run(0.02f, KeyCode.Return);
        Play.Run(4f);
        // The trip is started by hand; D for 2.2 s and one E press then lead to scene 2 1.02 s
        // later.
        Play.Find<MushroomTrip>().StartTrip();
        Play.Run(1f);
        Play.Run(2.2f, KeyCode.D);
        Play.Run(0.04f, KeyCode.E);
        Play.Run(1.02f);
        Assert.Equal(2, Host.ActiveScene);
        GameObject fence = Play.Find<StreetManager>().Street2Straight.GetComponent<ObstacleManager>().Fence;
        // A copy of the street's fence is placed at height 6 and z 10, and within 3.5 s the run is
        // in scene 3.
        UnityEngine.Object.Instantiate(fence, new Vector3(0f, 6f, 10f), Quaternion.identity);
        Play.Run(3.5f);
        Assert.Equal(3, Host.ActiveScene);
        Play.Run(0.1f, KeyCode.Space);
        Assert.Equal(5, Host.ActiveScene);
        Play.Run(0.1f, KeyCode.Return);
        Assert.Equal(0, Host.ActiveScene);
        // The MusicManager from the first menu is gone and exactly one object carries the tag, so
        // returning to the menu leaves no duplicate.
        Assert.False(first);
        Assert.Single(GameObject.FindGameObjectsWithTag("MusicManager"));
        Assert.Empty(Host.Live<EpilogueManager>());
        Assert.NotNull(Play.Find<StartMenu>());
    }

    [Fact]
    public void WheelSpinsBothWaysAndShowsAClampedMotionAmount()
    {
        Play.Start(Scenes.Wheel);
        ExampleWheelController wheel = Play.Find<ExampleWheelController>();
        Rigidbody body = wheel.GetComponent<Rigidbody>();
        Material material = wheel.motionVectorRenderer.material;
        Play.Run(0.1f, KeyCode.UpArrow);
        // 0.1 s of UpArrow gives -1 on x, a rate of -10 per second.
        Assert.Equal(-1f, body.angularVelocity.x, 3);
        // The motion amount here is -0.01 times the angular velocity: -1 gives 0.01.
        Assert.Equal(0.01f, material.GetFloat("_MotionAmount"), 4);
        Play.Run(2.9f, KeyCode.UpArrow);
        // After 3 s the velocity is -30, which would give 0.3, so the amount is clamped at 0.25.
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));
        Play.Run(6f, KeyCode.DownArrow);
        // Six seconds at +10 per second take -30 to 30, and the amount clamps to -0.25.
        Assert.Equal(30f, body.angularVelocity.x, 2);
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
        Play.Run(8f, KeyCode.DownArrow);
        // Eight more seconds would reach 110, so 100 is the limit of the spin.
        Assert.Equal(100f, body.angularVelocity.x, 3);
    }

    [Fact]
    public void MaterialCacheKeepsOneMaterialPerShaderUntilDisposed()
    {
        Play.Start(Scenes.Wheel);
        UnityEngine.PostProcessing.MaterialFactory factory = Scenes.Factory;
        // Get returns the very material the wheel's renderer uses, named PostFX - followed by the
        // shader name.
        Material motion = factory.Get(Scenes.MotionShader);
        Assert.Same(Play.Find<MeshRenderer>().material, motion);
        Assert.Equal("PostFX - Motion Amount", motion.name);
        Host.AddShader("Plain");
        Assert.Equal("PostFX - Plain", factory.Get("Plain").name);
        // A missing shader throws each time it is asked for, so the failure is not stored as an
        // entry.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));

        Material plain = factory.Get("Plain");
        // Dispose destroys every cached material, and the next Get builds a new one.
        factory.Dispose();
        Assert.False(motion || plain);
        Assert.NotSame(motion, factory.Get(Scenes.MotionShader));
    }
}
