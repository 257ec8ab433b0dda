/*
 * Checks the walking scene: the player's start delay, speeds and footsteps, NPC waypoints, the
 * mushroom, apple and car prompts, hunger draining into starvation and the epilogue, and the trip
 * refilling hunger. FromMenu starts at the menu so a MusicManager is present, Prompt finds an
 * Interact's prompt object by name, and PressE holds E for 0.04 s and then runs a 0.02 s frame
 * with no key, so that two PressE calls count as two presses. Positions and timings are sums of
 * Play.Run durations.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WalkTests
{
    // Starts at the menu and presses Return, so the walk has the MusicManager, as in the game.
    static MusicManager FromMenu()
    {
        // MenuTests times the load of scene 1 at about 4.02 s after Return, so 4 s more is enough.
        Play.Start(0);
        Play.Run(0.02f, KeyCode.Return);
        Play.Run(4f);
        Assert.Equal(1, Host.ActiveScene);
        return Play.Find<MusicManager>();
    }

    static GameObject Prompt(string name)
    {
        // Returns the InteractText of the first live Interact whose object has that name, or null
        // if none has it.
        foreach (Interact interact in Host.Live<Interact>())
        {
            if (interact.gameObject.name == name)
            {
                return interact.InteractText;
            }
        }
        return null;
    }

    static void PressE()
    {
        Play.Run(0.04f, KeyCode.E);
        Play.Run(0.02f);
    }

    [Fact]
    public void FrozenForASecondThenWalksWithAlternatingFootsteps()
    {
        Play.Start(1);
        GameObject player = Play.Object("Player");
        // W held for 0.98 s does not move the player at all.
        Play.Run(0.98f, KeyCode.W);
        Assert.Equal(0f, player.transform.position.z);
        Play.Log.Clear();
        // One second of walking covers about 4 units.
        Play.Run(1f, KeyCode.W);
        Assert.InRange(player.transform.position.z, 3.9f, 4.1f);
        var walking = Play.Log.FindAll(line => line.Contains("Foot plays"));
        Play.Log.Clear();
        // With LeftShift the next second adds about 8, so running doubles the speed, to z near 12.
        Play.Run(1f, KeyCode.W, KeyCode.LeftShift);
        Assert.InRange(player.transform.position.z, 11.9f, 12.1f);
        var running = Play.Log.FindAll(line => line.Contains("Foot plays"));
        // Three steps walking and five running, and no two neighbouring footstep lines match, so
        // steps alternate across both gaits.
        Assert.Equal(3, walking.Count);
        Assert.Equal(5, running.Count);
        walking.AddRange(running);
        for (int i = 1; i < walking.Count; i++)
        {
            Assert.NotEqual(walking[i - 1], walking[i]);
        }
    }

    [Fact]
    public void NpcsRoamToAnotherWaypointEachTime()
    {
        Play.Start(1);
        Vector3 start = Play.Object("NPC 1").transform.position;
        // 19 s lets each NPC pass at least three waypoints.
        Play.Run(19f);
        Assert.NotEqual(start, Play.Object("NPC 1").transform.position);
        foreach (string npc in new[] { "NPC 1", "NPC 2" })
        {
            var passed = Play.Log.FindAll(line => line.StartsWith(npc + "passed through waypoint"));
            Assert.True(passed.Count >= 3);
            for (int i = 1; i < passed.Count; i++)
            {
                // Consecutive waypoint lines differ, so an NPC never heads for the waypoint it has
                // just reached.
                Assert.NotEqual(passed[i - 1], passed[i]);
            }
        }
    }

    [Fact]
    public void EatingTheMushroomStartsTheTripOnce()
    {
        MusicManager music = FromMenu();
        GameObject prompt = Prompt("Mushroom");
        // 2.2 s forward puts the player inside the mushroom's trigger.
        Play.Run(2.2f, KeyCode.W);
        Assert.True(prompt.activeSelf);
        // A second press gives no second Eat trigger, and the prompt is hidden after eating.
        PressE();
        PressE();
        Assert.False(prompt.activeSelf);
        Animator player = Play.Object("Player").GetComponent<Animator>();
        Assert.Equal(new[] { "Eat" }, player.triggers);

        MushroomTrip trip = Play.Find<MushroomTrip>();
        // The trip starts between 2.8 and 3 s after the presses.
        Play.Run(2.8f);
        Assert.False(trip.Tripping);
        Play.Run(0.2f);
        Assert.True(trip.Tripping);
        Assert.Same(trip.PPP, trip.Cam.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile);
        Assert.True(trip.MushAudio.isPlaying);
        Assert.Contains("UhOh", trip.CanvasAnim.triggers);
        foreach (GameObject npc in GameObject.FindGameObjectsWithTag("NPC"))
        {
            Assert.Contains("HeadBobbing", npc.GetComponent<Animator>().triggers);
        }
        Play.Run(0.1f);
        Assert.True(Play.Value(music.tripParameter) > 0f);

        // After walking away and back, the prompt stays hidden and E adds no trigger.
        Play.Run(1f, KeyCode.S);
        Play.Run(1f, KeyCode.W);
        PressE();
        Assert.False(prompt.activeSelf);
        Assert.Single(player.triggers);
    }

    [Fact]
    public void AppleOnceCarSoberThenDrivesOffWhenTripping()
    {
        MusicManager music = FromMenu();
        Animator canvas = Play.Find<Interact>().CanvasAnim;
        // Two presses at the apple give AppleText only once.
        Play.Run(1f);
        Play.Run(1.2f, KeyCode.A);
        PressE();
        PressE();
        Assert.Equal(new[] { "AppleText" }, canvas.triggers);

        // While sober, the car shows 2Sober at each press after the player leaves and re-enters
        // its trigger.
        Play.Run(2.8f, KeyCode.D);
        PressE();
        Play.Run(0.5f, KeyCode.A);
        Play.Run(0.5f, KeyCode.D);
        PressE();
        Assert.Equal(new[] { "AppleText", "2Sober", "2Sober" }, canvas.triggers);

        Play.Find<MushroomTrip>().StartTrip();
        Play.Run(0.5f, KeyCode.A);
        Play.Run(0.5f, KeyCode.D);
        PressE();
        // When tripping, E at the car plays the door sound, and a second later racing is set and
        // scene 2 loads.
        Assert.True(Play.Object("DoorSound").GetComponent<AudioSource>().isPlaying);
        Play.Run(0.9f);
        Assert.False(music.isRacing);
        Play.Run(0.1f);
        Assert.True(music.isRacing);
        Assert.Equal(2, Host.ActiveScene);
    }

    [Fact]
    public void HungerDrainsThroughTheColoursThenStarvesToTheEpilogue()
    {
        MusicManager music = FromMenu();
        Cursor.visible = false;
        HungerManager hunger = Play.Find<HungerManager>();
        Image fill = hunger.SliderFill.GetComponent<Image>();
        Play.Run(5f);
        // The slider and the music transition both match hunger, while the FMOD parameter sits one
        // DrainSpeed above it.
        Assert.Equal(hunger.Hunger, hunger.HungerSlider.value);
        Assert.Equal(hunger.Hunger, music.hungerTransition);
        Assert.Equal(hunger.Hunger + hunger.DrainSpeed, Play.Value(music.hungerParameter), 3);
        // The fill turns green, yellow, orange (255, 140, 0) and red at 4 s intervals from 5 s.
        Assert.Equal(Color.green, fill.color);
        Play.Run(4f);
        Assert.Equal(Color.yellow, fill.color);
        Play.Run(4f);
        Assert.Equal(new Color(1f, 140f / 255f, 0f, 1f), fill.color);
        Play.Run(4f);
        Assert.Equal(Color.red, fill.color);

        // Frames are stepped for up to 10 s until Starving is logged once.
        Assert.True(Play.Steps(500, () => Play.Count("Starving") == 1));
        Assert.True(hunger.Hunger < 1f);
        Assert.True(hunger.CanvasAnim.bools["Starve"]);
        // A trip started after starving does not stop the ending: 7 s after the Starving frame the
        // cursor is shown and scene 4 loads.
        Play.Find<MushroomTrip>().StartTrip();
        Play.Run(6.98f);
        Assert.Equal(1, Host.ActiveScene);
        Assert.False(Cursor.visible);
        Play.Run(0.02f);
        Assert.True(Cursor.visible);
        Assert.Equal(4, Host.ActiveScene);
        // Starving is logged only once and crashing is flagged.
        Assert.Equal(1, Play.Count("Starving"));
        Assert.True(music.isCrashing);
    }

    [Fact]
    public void LeavingTheTriggerHidesThePromptAndTrippingRefillsHunger()
    {
        // Starts scene 1 directly, with no MusicManager from the menu.
        Play.Start(1);
        GameObject prompt = Prompt("Mushroom");
        HungerManager hunger = Play.Find<HungerManager>();
        Play.Run(2.2f, KeyCode.W);
        Assert.True(prompt.activeSelf);
        // Leaving the trigger hides the prompt, and E outside it gives no Eat trigger.
        Play.Run(0.5f, KeyCode.S);
        Assert.False(prompt.activeSelf);
        PressE();
        Assert.Empty(Play.Object("Player").GetComponent<Animator>().triggers);

        float before = hunger.Hunger;
        Play.Find<MushroomTrip>().StartTrip();
        Play.Run(0.1f);
        // The trip adds 5 hunger within 0.1 s, and a second later hunger has been refilled to
        // between 100 and 101.
        Assert.Equal(before + 5f, hunger.Hunger, 3);
        Play.Run(1f);
        Assert.InRange(hunger.Hunger, 100f, 101f);
    }
}
