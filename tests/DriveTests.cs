/*
 * Drives the game scenes through the Play and Host helpers and checks what the scripts leave
 * behind. Each test starts a scene and advances time in Play.Run steps, some with a key held, then
 * checks the car's position, fuel, score, animator triggers, particles and audio. OpenRoad removes
 * the generated streets, so steering, boost, jump and pickup checks meet nothing random. The
 * street, level and crash tests use fixed seeds or placed prefabs so that every run repeats.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriveTests
{
    // The drive with its generated streets taken away, so no random obstacle or traffic is met.
    static CarManager OpenRoad()
    {
        Play.Start(2);
        Play.Run(0.02f);
        foreach (GameObject street in Play.Find<StreetManager>().StreetArray)
        {
            Object.Destroy(street);
        }
        // Destroy only schedules removal through Host.DestroyLater, so this second short run is
        // what actually clears the streets before the car is returned.
        Play.Run(0.02f);
        return Play.Find<CarManager>();
    }

    static GameObject Place(GameObject prefab, float x, float z)
    {
        // y 6 is the height the level test expects of every obstacle and pickup on the road.
        return Object.Instantiate(prefab, new Vector3(x, 6f, z), Quaternion.identity);
    }

    [Fact]
    public void CarDrivesSteersScoresAndGetsHarder()
    {
        CarManager car = OpenRoad();
        Transform player = car.transform;
        // Together with OpenRoad's two 0.02 s runs this makes 0.52 s of driving. By then the car
        // must be at (0, 5, 13), the score must read 3, and StartTutorial must be the only trigger
        // so far.
        Play.Run(0.48f);
        Assert.Equal(new Vector3(0f, 5f, 13f), player.position);
        Assert.Equal("Score: 3", car.ScoreText.text);
        Assert.Equal(new[] { "StartTutorial" }, car.anim.triggers.ToArray());

        Play.Run(0.5f, KeyCode.D);
        Assert.True(player.position.x > 1f);
        Play.Run(0.5f, KeyCode.A);
        Play.Run(1f);
        // After the second steering key is released and a further second has passed, the lateral
        // position is sampled. The 0.1 s run that follows checks to three decimals that the car no
        // longer drifts sideways.
        float x = player.position.x;
        Play.Run(0.1f);
        Assert.Equal(x, player.position.x, 3);

        // About 22 s of driving in all must leave Difficulty between 10 and 10.01.
        Play.Run(20f);
        Assert.InRange(car.Difficulty, 10f, 10.01f);
    }

    [Fact]
    public void PastABorderOnlySteeringBackWorksAndThatSideGrinds()
    {
        CarManager car = OpenRoad();
        Play.Run(1f, KeyCode.D);
        float x = car.transform.position.x;
        // One second of holding right stops the car between x 8 and 8.3. Holding right again must
        // not move it, so the border only lets steering back toward the road through.
        Assert.InRange(x, 8f, 8.3f);
        Assert.True(car.RightParticles.isPlaying);
        Assert.True(car.RightParticles.GetComponent<AudioSource>().isPlaying);
        Assert.False(car.LeftParticles.isPlaying);
        Play.Run(0.5f, KeyCode.D);
        Assert.Equal(x, car.transform.position.x);
        Play.Run(0.5f, KeyCode.A);
        Assert.True(car.transform.position.x < 8f);
        // Steering back inside the border must stop both the right-side sparks and their sound.
        // The left side stays quiet throughout.
        Assert.False(car.RightParticles.isPlaying);
        Assert.False(car.RightParticles.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BoostBurnsFuelAndAnEmptyTankWarnsOncePerPress()
    {
        CarManager car = OpenRoad();
        Play.Run(1f, KeyCode.LeftShift);
        Assert.True(car.Burner.isPlaying);
        // One second of boost leaves 50 fuel, and the wind particles run at 100 instead of 60.
        Assert.Equal(50f, car.Fuel);
        Assert.Equal(100f, car.Wind.startSpeed);
        float z = car.transform.position.z;
        Play.Run(0.02f, KeyCode.LeftShift);
        // A 0.02 s boosted run must gain between 1 and 1.021 in z. That is a forward speed of
        // about 50 to 51 units per second.
        Assert.InRange(car.transform.position.z - z, 1f, 1.021f);
        Play.Run(1f);
        Assert.False(car.Burner.isPlaying);
        Assert.Equal(60f, car.Wind.startSpeed);

        // With 0.5 fuel the tank runs dry within the first press. A release and a second press
        // must then give a second FuelEmpty, so the warning comes once per press, not once per
        // frame.
        car.Fuel = 0.5f;
        Play.Run(0.2f, KeyCode.LeftShift);
        Play.Run(0.1f);
        Play.Run(0.2f, KeyCode.LeftShift);
        Assert.Equal(2, car.anim.triggers.FindAll(name => name == "FuelEmpty").Count);
        Assert.False(car.Burner.isPlaying);
    }

    [Fact]
    public void JumpWaitsOneAndAHalfSecondsBeforeTheNext()
    {
        CarManager car = OpenRoad();
        Animator carAnim = car.GetComponent<Animator>();
        Play.Run(0.02f, KeyCode.Space);
        Assert.Equal(new[] { "Jump" }, carAnim.triggers.ToArray());
        Assert.True(car.SpringAudio.isPlaying);
        // Space pressed 0.1 s after the first jump is ignored. The third press comes 0.02 + 0.1 +
        // 0.02 + 1.5 = 1.64 s after the first one, past the 1.5 s wait, so it gives the second
        // Jump trigger.
        Play.Run(0.1f);
        Play.Run(0.02f, KeyCode.Space);
        Play.Run(1.5f);
        Play.Run(0.02f, KeyCode.Space);
        Assert.Equal(2, carAnim.triggers.Count);
    }

    [Fact]
    public void StreetsAreLaidAheadRiseWhenNearAndGoWhenPassed()
    {
        // For every seed from 1 to 5 there must be 20 streets, the i-th at z 200 + 30i, so the
        // last sits at 770. No two Street1Cross may stand next to each other.
        for (int seed = 1; seed <= 5; seed++)
        {
            Play.Start(2, seed);
            Play.Run(0.02f);
            GameObject[] streets = Play.Find<StreetManager>().StreetArray;
            Assert.Equal(20, streets.Length);
            for (int i = 0; i < streets.Length; i++)
            {
                Assert.Equal(200f + 30f * i, streets[i].transform.position.z);
                Assert.False(i > 0 && streets[i].name == "Street1Cross" && streets[i - 1].name == "Street1Cross");
            }
        }
        Street near = Play.Find<Street>();
        Street far = Play.Object("StreetManager").GetComponentsInChildren<Street>()[19];
        Play.Run(0.1f);
        Assert.True(near.transform.position.y > -70f);
        Assert.Equal(-70f, far.transform.position.y);
        Assert.False(far.meshes[0].enabled);
        // After 0.02 + 0.1 + 2.92 = 3.04 s the first street has risen fully to y 5 and shows its
        // mesh. The twentieth street is still sunk at -70.
        Play.Run(2.92f);
        Assert.Equal(5f, near.transform.position.y);
        Assert.True(near.isOnLevel && near.meshes[0].enabled);
        Assert.Equal(-70f, far.transform.position.y);

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // With the player at z 376 the first street, centred at 200, lies 176 behind. It must be
        // destroyed, which makes its implicit bool false, while the far street at 770 survives.
        player.transform.position = new Vector3(0f, 5f, 200f + 176f);
        Play.Run(0.02f);
        Assert.False(near);
        Assert.True(far);
    }

    [Fact]
    public void LevelStreetsGetObstaclesAndPickupsOnTheRoad()
    {
        Play.Start(2, 3);
        Play.Run(3.1f);
        int level = 0;
        foreach (Street street in Host.Live<Street>())
        {
            level += street.isOnLevel ? 1 : 0;
        }
        Assert.True(level >= 5);
        // Each street that has risen to level carries exactly two obstacles. Pickups and fuel cans
        // add more things on top of these.
        Assert.Equal(2 * level, Host.Live<Obstacle>().Count);
        var things = new System.Collections.Generic.List<Transform>();
        foreach (Obstacle obstacle in Host.Live<Obstacle>())
        {
            things.Add(obstacle.transform);
        }
        foreach (Collectable pickup in Host.Live<Collectable>())
        {
            things.Add(pickup.transform);
        }
        foreach (CollectableFuel pickup in Host.Live<CollectableFuel>())
        {
            things.Add(pickup.transform);
        }
        Assert.True(things.Count > 2 * level);
        foreach (Transform thing in things)
        {
            Assert.InRange(thing.position.x, -8f, 8f);
            Assert.Equal(6f, thing.position.y);
            // The z range runs from 185, which is half of a 30-long street before the first centre
            // at 200, to the far end of the last level street.
            Assert.InRange(thing.position.z, 185f, 185f + 30f * level);
        }
    }

    [Fact]
    public void HittingAnObstacleThrowsTheCarRingsAndEndsTheDrive()
    {
        Play.Start(0);
        Host.Start(2);
        MusicManager music = Play.Find<MusicManager>();
        Play.Run(0.02f);
        CarManager car = Play.Find<CarManager>();
        Place(Play.Find<ObstacleManager>().Fence, 0f, 10f);
        // The fence is placed 10 ahead of the origin. Within 50 steps "Crash!" must have been
        // reported exactly once, and the car's body must have been freed to fall with 10 forward
        // speed.
        Assert.True(Play.Steps(50, () => Play.Count("Crash!") == 1));
        Rigidbody body = car.GetComponent<Rigidbody>();
        Assert.False(body.isKinematic);
        Assert.True(body.useGravity);
        Assert.Equal(10f, body.velocity.z, 3);
        Assert.False(car.GetComponent<AudioSource>().isPlaying);
        Assert.True(music.isCrashing);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Play.Run(0.1f);
        // 0.1 s after the crash the music's crash parameter reads 0.2.
        Assert.Equal(0.2f, Play.Value(music.crashParameter), 3);

        // Counting from the step that saw the crash, Knockout is still absent at 1.98 s and
        // present at 2.00 s. The scene is still 2 at 2.98 s and becomes 3 at 3.00 s.
        Play.Run(1.88f);
        Assert.DoesNotContain("Knockout", car.anim.triggers);
        Play.Run(0.02f);
        Assert.Contains("Knockout", car.anim.triggers);
        Play.Run(0.98f);
        Assert.Equal(2, Host.ActiveScene);
        Play.Run(0.02f);
        Assert.Equal(3, Host.ActiveScene);
    }

    [Fact]
    public void PickupsAddScoreAndFuelAndShowTheirText()
    {
        CarManager car = OpenRoad();
        car.Fuel = 50f;
        StreetManager manager = Play.Find<StreetManager>();
        ObstacleManager template = manager.Street2Straight.GetComponent<ObstacleManager>();
        GameObject score = Place(template.Pickup, 0f, 8f);
        GameObject fuel = Place(template.Fuel, 0f, 20f);
        Text text = GameObject.FindGameObjectWithTag("PickupText").GetComponent<Text>();
        Assert.True(Play.Steps(50, () => !score));
        Assert.Equal("Score Increased!", text.text);
        Assert.InRange(car.Score, 50f, 52f);
        Assert.True(Play.Steps(50, () => !fuel));
        Assert.Equal("Fuel Collected!", text.text);
        // The fuel can briefly lifts 50 to 150. The next frame must bring it back down to 100, and
        // the score pickup must have given a score between 50 and 52.
        Assert.Equal(150f, car.Fuel);
        Play.Run(0.02f);
        Assert.Equal(100f, car.Fuel);
        Assert.Equal(2, car.anim.triggers.FindAll(name => name == "PickupCollected").Count);
    }

    [Fact]
    public void FuelMeterFollowsTheFuelWithColourAndLabel()
    {
        CarManager car = OpenRoad();
        FuelMeterColor meter = Play.Find<FuelMeterColor>();
        Image fill = meter.FuelMeterFill.GetComponent<Image>();
        Text label = meter.FuelText.GetComponent<Text>();
        var expected = new[] { Color.green, Color.yellow, new Color(1f, 140f / 255f, 0f, 1f), Color.red };
        // The fuels are chosen on both sides of the colour bands. 60 shows green, but 59.6 already
        // shows yellow even though the label rounds it to "60%", so the colour follows the raw
        // value. Likewise 39.6 shows orange while its label reads "40%".
        float[] fuels = { 60f, 59.6f, 39.6f, 19f };
        for (int i = 0; i < fuels.Length; i++)
        {
            car.Fuel = fuels[i];
            Play.Run(0.02f);
            Assert.Equal(fuels[i], meter.FuelMeter.value);
            Assert.Equal(expected[i], fill.color);
            Assert.Equal(Mathf.RoundToInt(fuels[i]) + "%", label.text);
        }
    }

    [Fact]
    public void CrossTrafficRunsFromTheLevelCrossStreetAndIsEaten()
    {
        CarManager car = OpenRoad();
        // Setting the rate to zero keeps Difficulty fixed, so the traffic timing checked below
        // does not change during the test.
        car.DifficultyIncreaseSpeed = 0f;
        StreetManager manager = Play.Find<StreetManager>();
        Object.Instantiate(manager.Street1Cross, new Vector3(0f, 0f, 300f), Quaternion.identity);
        Assert.True(Play.Steps(200, () => GameObject.FindGameObjectsWithTag("Car").Length > 0));
        Assert.True(Play.Find<Street>().isOnLevel);
        GameObject[] first = GameObject.FindGameObjectsWithTag("Car");
        Assert.Equal(2, first.Length);
        Play.Run(0.2f);
        foreach (GameObject passing in first)
        {
            Assert.Contains(passing.name, new[] { "YellowCar", "RedCar", "GreenCar" });
            float side = passing.transform.position.x;
            // Each passing car starts on one side and moves toward the other, so side and x
            // velocity have opposite signs.
            Assert.True(side * passing.GetComponent<Rigidbody>().velocity.x < 0f);
        }
        Play.Run(1.02f);
        // About 1.2 s after the first pair appears, a second pair has joined. 1.5 s later the
        // first pair is gone.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Car").Length);
        Play.Run(1.5f);
        Assert.False(first[0] || first[1]);

        GameObject redCar = manager.Street1Cross.GetComponentsInChildren<CarSpawner>()[0].RedCar;
        GameObject stray = Object.Instantiate(redCar, new Vector3(100f, 5f, 0f), Quaternion.identity);
        // A car placed far off the road must still exist after 9.9 s and be gone by 10.1 s.
        Play.Run(9.9f);
        Assert.True(stray);
        Play.Run(0.2f);
        Assert.False(stray);

        // The car is placed 2 to the right of the player and 6 ahead. Contact must stop the
        // player, and it must also stop that car.
        GameObject hitter = Object.Instantiate(redCar, car.transform.position + new Vector3(2f, 0f, 6f), Quaternion.identity);
        Assert.True(Play.Steps(50, () => car.StopMoving));
        Assert.False(hitter.GetComponent<CarsPassing>().isMoving);
    }
}
