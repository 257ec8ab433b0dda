// The scene builders: each makes the objects, tags, components and field values that the
// scripts of its scene look up or are handed, as the scene file would.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class Scenes
{
    // The post-processing example scene is not in the build order.
    public const int Wheel = -1;
    /// <summary>
    /// The same name registers the shader in WheelExample and is then asked of the factory, so the
    /// two must agree.
    /// </summary>
    public const string MotionShader = "Hidden/Motion Amount";
    /// <summary>
    /// Set only by WheelExample and null for every other scene; Program disposes it after standard
    /// input ends, and only when it is set.
    /// </summary>
    public static MaterialFactory Factory;

    public static void Register()
    {
        // Must run before Host.Start, since Load reports a build index missing from Host.Scenes
        // and builds nothing; indexes 3 and 4 share one builder.
        Host.Scenes[0] = Menu;
        Host.Scenes[1] = Walk;
        Host.Scenes[2] = Drive;
        Host.Scenes[3] = Epilogue;
        Host.Scenes[4] = Epilogue;
        Host.Scenes[5] = Credits;
        Host.Scenes[Wheel] = WheelExample;
    }

    /// <summary>
    /// x, y and z are an offset from the parent when one is given: the parent's world position is
    /// added before parenting, and its rotation is ignored. For example, Make("Cam", 0, 1.6, 0,
    /// player) with the player at the origin gives (0, 1.6, 0), and the child then follows the
    /// parent whenever it moves.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, Transform parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        if (parent != null)
        {
            made.transform.position += parent.position;
            made.transform.SetParent(parent);
        }
        return made;
    }

    /// <summary>
    /// The object's name is how Program finds it: a KEYS word such as "Volume=0.5" sets this
    /// slider, and Status prints it as "Volume 0.5".
    /// </summary>
    static Slider MakeSlider(string name, float max, float value)
    {
        Slider slider = Make(name).AddComponent<Slider>();
        slider.maxValue = max;
        slider.value = value;
        return slider;
    }

    // 0: the menu.
    static void Menu()
    {
        // Tagged so that Program's status line finds it and prints its music parameters and
        // volume.
        GameObject music = Make("MusicManager");
        music.tag = "MusicManager";
        music.AddComponent<AudioSource>();
        MusicManager manager = music.AddComponent<MusicManager>();
        manager.Slider = MakeSlider("Volume", 1f, 1f);
        manager.SFXslider = MakeSlider("SFXVolume", 1f, 1f);
        manager.TransitionSpeed = 0.02f;

        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Animator>();
        StartMenu menu = canvas.AddComponent<StartMenu>();
        menu.LightAnim = Make("Light").AddComponent<Animator>();
        menu.TitleAnim = Make("Title").AddComponent<Animator>();
        // Tagged MainCamera, so this is the camera whose position Status reports in the menu.
        menu.Cam = Make("Main Camera", 0f, 1f, -10f);
        menu.Cam.tag = "MainCamera";
        menu.camSpeed = 0.05f;
    }

    /// <summary>
    /// A child at the owner's position, so the sound moves with its owner and is killed along with
    /// it.
    /// </summary>
    static AudioSource Sound(string name, GameObject owner)
    {
        return Make(name, 0f, 0f, 0f, owner.transform).AddComponent<AudioSource>();
    }

    /// <summary>
    /// Host.Contacts tests such boxes for overlap and sends trigger messages when either box of a
    /// pair is a trigger. Two boxes whose nearest Rigidbody up the parents is the same, both having
    /// none included, never touch, so a box without a Rigidbody only meets boxes that have one.
    /// </summary>
    static Collider Box(GameObject owner, float x, float y, float z, bool trigger)
    {
        Collider box = owner.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    // 1: the walk. The player stands at the origin, the mushroom ahead, the apple to the left,
    // the car to the right, and the NPCs roam between waypoints further ahead.
    static void Walk()
    {
        // One canvas Animator is handed to the trip, the hunger manager and every interactable, so
        // they all drive the same animator.
        Animator canvas = Make("Canvas").AddComponent<Animator>();
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody>().useGravity = false;
        Box(player, 1f, 2f, 1f, false);
        player.AddComponent<Animator>();
        // Awake runs in the order components were added, so the controller's comes before
        // FreezeAtStart's.
        player.AddComponent<RigidbodyFirstPersonController>();
        player.AddComponent<FreezeAtStart>();
        Footsteps footsteps = player.AddComponent<Footsteps>();
        footsteps.LeftFoot = Sound("LeftFoot", player);
        footsteps.RightFoot = Sound("RightFoot", player);
        footsteps.footstepDelay = 15f;

        MushroomTrip trip = player.AddComponent<MushroomTrip>();
        // The camera sits 1.6 above the Player as its child, so it follows the Player; the
        // MainCamera tag makes Status report it, and the menu's camera is gone by then because a
        // scene load kills the old root objects.
        trip.Cam = Make("Cam", 0f, 1.6f, 0f, player.transform);
        trip.Cam.tag = "MainCamera";
        // Setting this profile is reported at once as "profile Sober"; the names Sober and Trip
        // are what PostProcessingBehaviour's report prints whenever a profile is set.
        trip.Cam.AddComponent<PostProcessingBehaviour>().profile = new PostProcessingProfile { name = "Sober" };
        trip.PPP = new PostProcessingProfile { name = "Trip" };
        trip.MushAudio = Sound("MushAudio", player);
        trip.CanvasAnim = canvas;

        HungerManager hunger = player.AddComponent<HungerManager>();
        // Range 0 to 100, starting full, so Status first shows "Hunger 100".
        hunger.HungerSlider = MakeSlider("Hunger", 100f, 100f);
        hunger.SliderFill = Make("HungerFill");
        hunger.SliderFill.AddComponent<Image>();
        hunger.DrainSpeed = 0.1f;
        hunger.CanvasAnim = canvas;

        // The mushroom stands 6 ahead on z, the apple 6 to the left and the car 8 to the right. At
        // the controller's walk speed of 4 per second, holding W brings the Player's centre to the
        // mushroom's in 1.5 s.
        MakeInteract("Mushroom", Interact.Type.Mushroom, 0f, 6f, canvas);
        MakeInteract("Apple", Interact.Type.Apple, -6f, 0f, canvas);
        Interact car = MakeInteract("Car", Interact.Type.Car, 8f, 0f, canvas);
        // The door sound is a child of the car object, not of the Player.
        car.DoorSound = Sound("DoorSound", car.gameObject);

        // Both NPCs start 25 ahead, at x = -5 and 5, short of the waypoints at z = 30 and 45.
        MakeNpc("NPC 1", -5f);
        MakeNpc("NPC 2", 5f);
        MakeWaypoint(-10f, 30f);
        MakeWaypoint(10f, 30f);
        MakeWaypoint(0f, 45f);
    }

    /// <summary>
    /// Each gets a 3-unit trigger box, the shared canvas Animator and its own prompt object. The
    /// prompt starts inactive, so Host.Live skips it and Status shows no "Press E" until something
    /// activates it.
    /// </summary>
    static Interact MakeInteract(string name, Interact.Type type, float x, float z, Animator canvas)
    {
        GameObject thing = Make(name, x, 0f, z);
        Box(thing, 3f, 3f, 3f, true);
        Interact interact = thing.AddComponent<Interact>();
        interact.InteractType = type;
        interact.CanvasAnim = canvas;
        interact.InteractText = Make(name + "Prompt");
        interact.InteractText.AddComponent<Text>().text = "Press E";
        interact.InteractText.SetActive(false);
        return interact;
    }

    static void MakeNpc(string name, float x)
    {
        GameObject npc = Make(name, x, 0f, 25f);
        npc.tag = "NPC";
        npc.AddComponent<Animator>();
        npc.AddComponent<NavMeshAgent>();
        // The kinematic Rigidbody gives the NPC's box a body, which it needs to touch the waypoint
        // triggers, since those have none.
        npc.AddComponent<Rigidbody>().isKinematic = true;
        Box(npc, 1f, 2f, 1f, false);
        npc.AddComponent<Navigator>();
    }

    static void MakeWaypoint(float x, float z)
    {
        GameObject waypoint = Make("Waypoint", x, 0f, z);
        waypoint.tag = "Waypoint";
        // Waypoints have no Rigidbody, so only boxes with a body, such as the NPCs and the Player,
        // can enter them.
        Box(waypoint, 2f, 2f, 2f, true);
    }

    // 2: the drive. The car starts at the origin heading +z between the borders at -8 and 8;
    // the StreetManager's Origin is turned half round, so streets run ahead from z = 200.
    static void Drive()
    {
        // Canvas and PickupText are tagged so that a search by tag finds them.
        GameObject canvas = Make("Canvas");
        canvas.tag = "Canvas";
        Animator canvasAnim = canvas.AddComponent<Animator>();
        GameObject pickupText = Make("PickupText");
        pickupText.tag = "PickupText";
        pickupText.AddComponent<Text>();

        GameObject player = Make("Player");
        player.tag = "Player";
        CarManager car = player.AddComponent<CarManager>();
        car.Speed = 0.5f;
        car.NitroSpeed = 1f;
        car.DrainSpeed = 1f;
        car.TurnSpeed = 0.3f;
        car.Friction = 0.03f;
        // Side borders at x = -8 and 8, with the car starting midway between them at x = 0.
        car.BorderLeft = -8f;
        car.BorderRight = 8f;
        car.DifficultyIncreaseSpeed = 0.01f;
        car.ScoreText = Make("ScoreText").AddComponent<Text>();
        car.anim = canvasAnim;
        // The Car model is a child of the Player at the same spot, so it follows every move of the
        // Player.
        car.Car = Make("Car", 0f, 0f, 0f, player.transform);
        car.LeftParticles = MakeParticles("LeftParticles", player);
        car.RightParticles = MakeParticles("RightParticles", player);
        car.Wind = MakeParticles("Wind", player);
        car.Wind.startSpeed = 60f;
        car.Burner = MakeParticles("Burner", player);
        car.SpringAudio = Sound("SpringAudio", player);
        // A kinematic body lets the Player's boxes meet the obstacles and pickups, which have
        // none, in Host.Contacts.
        player.AddComponent<Rigidbody>().isKinematic = true;
        Box(player, 2f, 2f, 4f, false);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>().Play();
        // The container shares the Player's Rigidbody through GetComponentInParent, so its trigger
        // box and the Player's own 2 x 2 x 4 box never touch each other; its box is the larger, 3
        // x 3 x 5.
        GameObject container = Make("PlayerContainer", 0f, 0f, 0f, player.transform);
        container.tag = "PlayerContainer";
        Box(container, 3f, 3f, 5f, true);

        // The fuel slider runs up to 100; its value is left at the slider's default here.
        GameObject meter = Make("FuelMeter");
        Slider slider = meter.AddComponent<Slider>();
        slider.maxValue = 100f;
        FuelMeterColor fuel = meter.AddComponent<FuelMeterColor>();
        fuel.FuelMeter = slider;
        fuel.FuelMeterFill = Make("FuelFill");
        fuel.FuelMeterFill.AddComponent<Image>();
        fuel.FuelText = Make("FuelText");
        fuel.FuelText.AddComponent<Text>();
        // Hooks FuelMeterColor.UpdateSlider to the slider's value-changed callback; the new value
        // itself is ignored.
        slider.onValueChanged = value => fuel.UpdateSlider();

        MakeStreets();
    }

    static ParticleSystem MakeParticles(string name, GameObject owner)
    {
        ParticleSystem particles = Make(name, 0f, 0f, 0f, owner.transform).AddComponent<ParticleSystem>();
        particles.gameObject.AddComponent<AudioSource>();
        return particles;
    }

    static void MakeStreets()
    {
        StreetManager streets = Make("StreetManager").AddComponent<StreetManager>();
        streets.streetLength = 30f;
        streets.AmountOfStreets = 20;
        // The Origin is a child 200 ahead of the manager, and the quaternion (0, 1, 0, 0) is a
        // half turn about y.
        GameObject origin = Make("Origin", 0f, 0f, 200f, streets.transform);
        origin.transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
        streets.Origin = origin.transform;

        // Order matters: MakeStreet reads index 0 as Fence, 1 as Cement, 2 as ParkedCar, 3 as
        // Pickup and 4 as Fuel, and all six streets share these same five prefabs.
        GameObject[] things =
        {
            MakeObstacle("Fence"), MakeObstacle("Cement"), MakeObstacle("ParkedCar"),
            MakePickup<Collectable>("Pickup"), MakePickup<CollectableFuel>("Fuel")
        };
        // Only the first street is a crossing, with traffic spawners and car eaters.
        streets.Street1Cross = MakeStreet("Street1Cross", things, true);
        streets.Street2Straight = MakeStreet("Street2Straight", things, false);
        streets.Street3Straight = MakeStreet("Street3Straight", things, false);
        streets.Street4Straight = MakeStreet("Street4Straight", things, false);
        streets.Street5Straight = MakeStreet("Street5Straight", things, false);
        streets.Street6Straight = MakeStreet("Street6Straight", things, false);
    }

    /// <summary>
    /// Made as a prefab: Host.Prefab drops it from the scene's objects, so it gets no messages, is
    /// not found by tag and survives scene loads.
    /// </summary>
    static GameObject MakeObstacle(string name)
    {
        GameObject obstacle = Make(name);
        obstacle.AddComponent<Obstacle>();
        Box(obstacle, 2f, 2f, 2f, false);
        Host.Prefab(obstacle);
        return obstacle;
    }

    /// <summary>
    /// T is the pickup script, Collectable or CollectableFuel; the 1-unit trigger box has no body,
    /// so it meets only boxes that have one, such as the Player's.
    /// </summary>
    static GameObject MakePickup<T>(string name) where T : Component, new()
    {
        GameObject pickup = Make(name);
        Box(pickup, 1f, 1f, 1f, true);
        pickup.AddComponent<T>();
        Host.Prefab(pickup);
        return pickup;
    }

    static GameObject MakeStreet(string name, GameObject[] things, bool cross)
    {
        GameObject street = Make(name);
        street.AddComponent<Street>();
        street.AddComponent<MeshRenderer>();
        ObstacleManager obstacles = street.AddComponent<ObstacleManager>();
        obstacles.Fence = things[0];
        obstacles.Cement = things[1];
        obstacles.Car = things[2];
        obstacles.Pickup = things[3];
        obstacles.Fuel = things[4];
        if (cross)
        {
            // The spawner at x = 15 is set to left and the one at x = -15 to right; a trigger
            // CarEater stands 5 further out on each side, at x = 20 and -20.
            MakeSpawner(street, 15f, CarSpawner.Direction.left);
            MakeSpawner(street, -15f, CarSpawner.Direction.right);
            Box(Make("CarEater", -20f, 0f, 0f, street.transform), 2f, 4f, 6f, true).gameObject.AddComponent<CarEater>();
            Box(Make("CarEater", 20f, 0f, 0f, street.transform), 2f, 4f, 6f, true).gameObject.AddComponent<CarEater>();
        }
        // Host.Prefab recurses into children, so the spawners and car eaters leave the scene with
        // their street.
        Host.Prefab(street);
        return street;
    }

    /// <summary>
    /// Each spawner makes its own three traffic-car prefabs, so a crossing holds six.
    /// </summary>
    static void MakeSpawner(GameObject street, float x, CarSpawner.Direction direction)
    {
        CarSpawner spawner = Make("CarSpawner", x, 0f, 0f, street.transform).AddComponent<CarSpawner>();
        spawner.SpawnDirection = direction;
        spawner.SpawnRate = 60;
        spawner.YellowCar = MakeTrafficCar("YellowCar");
        spawner.RedCar = MakeTrafficCar("RedCar");
        spawner.GreenCar = MakeTrafficCar("GreenCar");
    }

    static GameObject MakeTrafficCar(string name)
    {
        GameObject car = Make(name);
        // Tagged Car, yet as prefabs they are not found by that tag.
        car.tag = "Car";
        car.AddComponent<CarsPassing>().carSpeed = 1000f;
        car.AddComponent<Obstacle>();
        // Its own Rigidbody lets a traffic car's box meet the Player and the CarEaters' trigger
        // boxes, which share no body with it.
        car.AddComponent<Rigidbody>().useGravity = false;
        Box(car, 4f, 2f, 2f, false);
        Host.Prefab(car);
        return car;
    }

    // 3 after a crash and 4 after starving: the epilogue with its music.
    static void Epilogue()
    {
        // The music is a child of the epilogue object and is also handed to the manager directly.
        GameObject epilogue = Make("Epilogue");
        GameObject music = Make("SadMusic", 0f, 0f, 0f, epilogue.transform);
        music.AddComponent<AudioSource>();
        EpilogueManager manager = epilogue.AddComponent<EpilogueManager>();
        manager.CanvasAnim = Make("Canvas").AddComponent<Animator>();
        manager.MusicObject = music;
    }

    // 5: the credits.
    static void Credits()
    {
        // The credits scene holds only the restart script.
        Make("Credits").AddComponent<RestartGame>();
    }

    // The post-processing example: a wheel whose material comes from a MaterialFactory.
    static void WheelExample()
    {
        // Registered under MotionShader before the factory is asked for a material of that name.
        Host.AddShader(MotionShader);
        // Kept in the static field so Program can dispose it once input ends.
        Factory = new MaterialFactory();
        GameObject wheel = Make("Wheel");
        wheel.AddComponent<Rigidbody>().useGravity = false;
        MeshRenderer renderer = wheel.AddComponent<MeshRenderer>();
        renderer.material = Factory.Get(MotionShader);
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 10f;
        // Program's Status reads "_MotionAmount" from this renderer's material, beside the
        // Rigidbody's spin about x.
        controller.motionVectorRenderer = renderer;
    }
}
