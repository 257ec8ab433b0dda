/*
 * Checks the start menu: Return fades it out and moves the camera before scene 1 loads, and the
 * MusicManager follows the volume sliders and raises its parameters per second while they are
 * flagged.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ReturnFadesTheMenuMovesTheCameraAndLoadsTheWalkOnce()
    {
        Play.Start(0);
        GameObject canvas = Play.Object("Canvas");
        GameObject cam = Play.Object("Main Camera");
        Play.Run(0.1f, KeyCode.Return);
        Assert.Contains("MenuFadeOut", canvas.GetComponent<Animator>().triggers);
        Assert.Contains("LightFadeOut", Play.Object("Light").GetComponent<Animator>().triggers);
        Assert.Contains("DropTitle", Play.Object("Title").GetComponent<Animator>().triggers);

        // A second Return at 0.4 s changes nothing: at 1.4 s the camera is still at z -10, and by
        // 1.6 s it has moved.
        Play.Run(0.3f);
        Play.Run(0.1f, KeyCode.Return);
        Play.Run(0.9f);
        Assert.Equal(-10f, cam.transform.position.z);
        Play.Run(0.2f);
        Assert.True(cam.transform.position.z > -10f);

        // Scene 1 becomes active between 4.0 and 4.02 s after the first Return.
        Play.Run(2.4f);
        Assert.Equal(0, Host.ActiveScene);
        Play.Run(0.02f);
        Assert.Equal(1, Host.ActiveScene);
        Play.Run(0.96f);
        // The menu canvas survives the load and is destroyed within two seconds of it, and two
        // presses still load the scene once.
        Assert.True(canvas);
        Play.Run(1f);
        Assert.False(canvas);
        Assert.Equal(1, Play.Count("Scene 1 loaded"));
        Assert.Equal(1, Host.ActiveScene);
    }

    [Fact]
    public void MusicStartsAndFollowsTheVolumeSliders()
    {
        Play.Start(0);
        MusicManager music = Play.Find<MusicManager>();
        Assert.Equal("event:/Lopend", music.GameMusic.path);
        Assert.True(music.GameMusic.started);
        Play.Object("Volume").GetComponent<Slider>().value = 0.3f;
        Play.Object("SFXVolume").GetComponent<Slider>().value = 0.6f;
        // One frame applies the sliders: the music volume to the event and the SFX slider to the
        // AudioListener.
        Play.Run(0.02f);
        float volume;
        music.GameMusic.getVolume(out volume);
        Assert.Equal(0.3f, volume);
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Equal(100f, Play.Value(music.hungerParameter));
        Assert.Equal(0f, Play.Value(music.sceneParameter));

        Play.Run(0.02f, KeyCode.Return);
        Play.Run(0.02f);
        // The scene parameter rises 1 per second from Return, 0.02 per 0.02 s frame, and stops at
        // 1; the range allows one frame past it.
        Assert.Equal(0.02f, Play.Value(music.sceneParameter), 4);
        Play.Run(0.1f);
        Assert.Equal(0.12f, Play.Value(music.sceneParameter), 4);
        Play.Run(2f);
        Assert.InRange(Play.Value(music.sceneParameter), 1f, 1.02f);
    }

    [Fact]
    public void RampsRiseOnlyWhileFlaggedAndCrashingTwiceAsFast()
    {
        Play.Start(0);
        MusicManager music = Play.Find<MusicManager>();
        Play.Run(0.02f);
        music.isTripping = true;
        music.isCrashing = true;
        Play.Run(0.1f);
        // Trip rises 1 per second and crash 2 per second, while race, not flagged, stays at 0.
        Assert.Equal(0.1f, Play.Value(music.tripParameter), 4);
        Assert.Equal(0.2f, Play.Value(music.crashParameter), 4);
        Assert.Equal(0f, Play.Value(music.raceParameter));
        Play.Run(2f);
        Assert.InRange(Play.Value(music.tripParameter), 1f, 1.02f);
        // Crash may pass 1 by one of its 0.04 frame steps, hence the bound of 1.04.
        Assert.InRange(Play.Value(music.crashParameter), 1f, 1.04f);
    }
}
