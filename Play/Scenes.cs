/*
 * Builds each scene in code. Register gives Host one builder per scene name. Builders create
 * objects with Make and add components. They set public fields directly and private ones through
 * Host.SetField by name, so those strings must match the scripts' field names. LevelDesign makes
 * the camera and Owen first and hands them, his controller and one shared particle prefab to the
 * helpers. Those helpers build the boards, tools, puzzles and collectibles, so that order matters.
 * Layer 2 holds the large triggers; BoxLayer, BookLayer and PageLayer hold what scripts find by
 * mask.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UIElements;

/// <summary>
/// The game's scenes, built in code as Unity would load them from the scene files: the objects,
/// their components and their serialized fields.
/// </summary>
public static class Scenes
{
    /// <summary>The layers of the boxes that the gloves can steer, of Liam's book and of its pages.</summary>
    public const int BoxLayer = 8, BookLayer = 9, PageLayer = 10;

    public static void Register()
    {
        // These are the names that Main's first load and the "scene NAME" command pass.
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("LevelDesign", LevelDesign);
        Host.RegisterScene("DropdownSample", DropdownSample);
    }

    private static void MainMenu()
    {
        var menu = Make("MainMenu", 0, 0, 0);
        View(menu, "MainMenu");
        menu.AddComponent<MainMenu>();
    }

    private static void DropdownSample()
    {
        var text = Make("Text", 0, 0, 0).AddComponent<TextMeshProUGUI>();
        var dropdown = Make("Dropdown", 0, 0, 0).AddComponent<TMP_Dropdown>();
        var withPlaceholder = Make("DropdownWithPlaceholder", 0, 0, 0).AddComponent<TMP_Dropdown>();
        // Set to -1, while the other dropdown keeps the value it was made with.
        withPlaceholder.value = -1;
        var sample = Make("DropdownSample", 0, 0, 0).AddComponent<DropdownSample>();
        Host.SetField(sample, "text", text);
        Host.SetField(sample, "dropdownWithoutPlaceholder", dropdown);
        Host.SetField(sample, "dropdownWithPlaceholder", withPlaceholder);
        Make("Button", 0, 0, 0).AddComponent<UnityEngine.UI.Button>().onClick.AddListener(sample.OnButtonClick);
    }

    private static void LevelDesign()
    {
        var target = Make("CameraTarget", 0, 0, 0);
        var cameraObject = Make("Main Camera", 0, 10, -14);
        // Camera.main returns only an enabled camera whose object is tagged MainCamera, so without
        // this tag it finds none.
        cameraObject.tag = "MainCamera";
        var camera = cameraObject.AddComponent<Camera>();
        var rotation = cameraObject.AddComponent<CameraRotation>();
        Host.SetField(rotation, "target", target.transform);
        Host.SetField(rotation, "moveSpeed", 5f);

        var owen = Make("OwenOfficial", 0, 0.5f, -5);
        owen.tag = "Player";
        var body = owen.AddComponent<Rigidbody>();
        owen.AddComponent<SphereCollider>();
        var animator = owen.AddComponent<Animator>();
        owen.AddComponent<AudioSource>();
        // The HUD document must be on Owen before Collecting runs, since it reads
        // owen.GetComponent<UIDocument>() for the page collector.
        View(owen, "HUD");
        var mesh = Make("OwenMesh", 0, 0.5f, -5, owen.transform);
        var path = Make("PathBehindOwen", 0, 0, -5.6f, owen.transform);
        path.SetActive(false);
        var controller = owen.AddComponent<PlayerController>();
        controller.playerCamera = camera;
        controller.rb = body;
        controller.visualMesh = mesh.transform;
        controller.animator = animator;
        controller.pathBehindOwen = path;
        owen.AddComponent<AudioControler>();
        owen.AddComponent<GravityModifier>();
        // The respawn point is a separate object at Owen's start, not his child, so it stays put
        // when he moves.
        owen.AddComponent<Respawn>().respawnPoint = Make("RespawnPoint", 0, 0.5f, -5).transform;
        // One particle prefab is shared by the tools, the tool pick-up and the book collector.
        var particles = Host.MakePrefab("Particles").AddComponent<ParticleSystem>();
        Tools(owen, controller, particles);
        var boxController = owen.AddComponent<BoxController>();
        Host.SetField(boxController, "playerCamera", camera);
        Host.SetField(boxController, "turnSpeedWhenAttached", 180f);

        // Board1 spans z -10 to 10 and Board2 z 10 to 30, both x -15 to 15, so they meet at z =
        // 10.
        Board("Board1", 0, rotation, owen);
        Board("Board2", 20, rotation, owen);
        // The zone's box runs from y -60 to -1.5, x -40 to 40 and z -30 to 50, so its top is 1.5
        // below the boards' surface. Layer 2 is left out of the light beam's layersToHit mask.
        var fallZone = Make("FallZone", 0, -30.75f, 10);
        fallZone.layer = 2;
        Box(fallZone, 80, 58.5f, 80).isTrigger = true;
        fallZone.AddComponent<FallTrigger>();

        Receptacle<ReceptacleCisaille>("ReceptacleCisaille", -12, -7);
        Receptacle<ReceptacleArrosoir>("ReceptacleArrosoir", -12, -2);
        Receptacle<ReceptacleGants>("ReceptacleGants", -12, 3);
        // Pieces go at x = -12, -7 and -2 on z = 8; the three match robotPiecesForUnlock in Tools.
        for (int i = 1; i <= 3; i++)
        {
            Receptacle<ReceptacleRobot>("RobotPiece" + i, -17 + 5 * i, 8);
        }
        // Both hedges lie at x = 8: Hedge1 covers z -7 to -3, Hedge2 z -10 to -8.
        Hedge("Hedge1", -5, 4);
        Hedge("Hedge2", -9, 2);
        Plant("Plant1", 4);
        Plant("Plant2", 6);
        // Box2 sits on BoxLayer, the one layer in the gloves' boxLayer mask.
        var box2 = Make("Box2", -4, 0.5f, -1);
        box2.layer = BoxLayer;
        box2.AddComponent<Rigidbody>();
        Box(box2, 1, 1, 1);
        box2.AddComponent<Box>();
        Outlined(box2);

        Puzzles();
        Collecting(owen, particles);
        // Both rabbits start inside Board2's area, which Board bakes into the navigation mesh.
        foreach (var (name, x, z) in new[] { ("Rabbit1", -10f, 20f), ("Rabbit2", 10f, 24f) })
        {
            var rabbit = Make(name, x, 0, z);
            rabbit.AddComponent<NavMeshAgent>();
            rabbit.AddComponent<RabbitsMoves>();
        }

        var pause = Make("PauseMenu", 0, 0, 0);
        View(pause, "PauseMenu");
        pause.AddComponent<OptionsMenu>();

        var music = Make("Music", 0, 0, 0);
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<MusicManager>();
    }

    /// <summary>The tools on Owen, with the anchors, prefabs and particles they use.</summary>
    private static void Tools(GameObject owen, PlayerController controller, ParticleSystem particles)
    {
        var tools = owen.AddComponent<ToolManager>();
        // Four entries, all the same particle system.
        tools.toolParticles = new[] { particles, particles, particles, particles };
        tools.popUpTransform = Make("PopUp", 0, 2, -5, owen.transform).transform;
        var pickUp = owen.AddComponent<RamassageOutil>();
        pickUp.robotPiecesForUnlock = 3;
        pickUp.disparitionParticles = particles;
        owen.AddComponent<Cisaille>().cutParticles = particles;
        owen.AddComponent<Arrosoir>();
        var gloves = owen.AddComponent<Gants>();
        gloves.playerController = controller;
        // A mask, not a layer number: 1 << 8 = 256 selects BoxLayer alone.
        gloves.boxLayer = 1 << BoxLayer;
        var robot = owen.AddComponent<Robot>();
        robot.robotPrefab = Host.MakePrefab("Robot");
        robot.robotPrefab.AddComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
        robot.robotPrefab.AddComponent<NavMeshAgent>().speed = 4;
        robot.robotPrefab.AddComponent<RobotController>();
        robot.robotPrefabVisual = Host.MakePrefab("RobotVisual");
        // Two anchors on Owen: one 1.3 units up, one 1.5 units north (+z) of his start.
        robot.robotOnOwen = Make("RobotOnOwen", 0, 1.3f, -5, owen.transform).transform;
        robot.robotOnground = Make("RobotOnGround", 0, 0, -3.5f, owen.transform).transform;
    }

    /// <summary>Board2's puzzles: a box and its plate, a lever, a timed button, the robot's plate and buttons, the light beam.</summary>
    private static void Puzzles()
    {
        // Box1 starts 4 units south of the plate at z = 18.
        var box1 = Make("Box1", -5, 0.5f, 14);
        Box(box1, 1, 1, 1);
        box1.AddComponent<Box>();
        Outlined(box1);
        var plate = Make("PressurePlate", -5, 0.05f, 18);
        Box(plate, 1.6f, 0.1f, 1.6f).isTrigger = true;
        // The second argument names the opener's animator field, which differs by script:
        // animator, dooranimator, doorAnimator.
        Door(plate.AddComponent<PressurePlate>(), "animator", true);

        var lever = Make("Lever", 0, 0.5f, 14);
        Trigger(lever, 1.5f);
        Outlined(lever);
        Door(lever.AddComponent<LowerLever>(), "dooranimator", true);
        var button = Make("TimedButton", 5, 0.5f, 14);
        Trigger(button, 1);
        Outlined(button);
        Door(button.AddComponent<Pushignon>(), "doorAnimator", true);

        var robotPlate = Make("RobotPlate", 10, 0.05f, 14);
        Box(robotPlate, 2, 0.1f, 2).isTrigger = true;
        // The robot's plate gets a door but no indicator light.
        Door(robotPlate.AddComponent<RobotPressurePlate>(), "animator", false);
        Make("BlueButton", -12, 0.5f, 24).AddComponent<BlueButtonRobot>();
        Make("RedButton", -6, 0.5f, 24).AddComponent<RedButtonRobot>();

        var emitter = Make("LightEmitter", 2, 0.8f, 28);
        // Turning 90° about y points the emitter's forward along +x, toward Mirror1 at x = 10 on
        // the same z = 28.
        emitter.transform.rotation = Quaternion.Euler(0, 90, 0);
        var beam = emitter.AddComponent<RayBounce>();
        // Every layer but 2, the layer of the fall zone and of the boards' detection triggers.
        beam.layersToHit = ~(1 << 2);
        Host.SetField(beam, "animator", Make("LightDoor", 2, 1.5f, 24).AddComponent<Animator>());
        var mirror = Make("Mirror1", 10, 1, 28);
        var glass = Make("Mirror1Glass", 10, 1, 28, mirror.transform);
        Box(glass, 4, 1.6f, 1.4f).isTrigger = true;
        glass.AddComponent<Reflector>();
        // The mirror is turned after its glass child is made, so the glass turns with it.
        mirror.transform.rotation = Quaternion.Euler(0, 22.5f, 0);
        var receiver = Make("LightReceiver", 9, 1, 22);
        Box(receiver, 2, 2, 1);
        receiver.AddComponent<RayBounce>().enabled = false;
    }

    /// <summary>Acorns, Liam's book and its pages (numbered out of order), and what on Owen collects and reads them.</summary>
    private static void Collecting(GameObject owen, ParticleSystem particles)
    {
        foreach (var (name, x, z) in new[] { ("Acorn1", -8f, -6f), ("Acorn2", -7.5f, -6.8f), ("Acorn3", 3f, -8f) })
        {
            // Trigger returns the collider, so .gameObject leads back to the acorn for its Acorn
            // script.
            Trigger(Make(name, x, 0.3f, z), 0.3f).gameObject.AddComponent<Acorn>();
        }
        var book = Make("LiamBook", 12, 0.5f, -1);
        book.layer = BookLayer;
        Trigger(book, 0.5f);
        book.AddComponent<LiamBook>();
        Outlined(book);
        // Object names and page numbers differ: Page1 holds page 3, Page2 page 1, Page3 page 2.
        // Each texture is named after its page number.
        foreach (var (name, number, x, z) in new[] { ("Page1", 3, 12f, 8f), ("Page2", 1, -13f, 12f), ("Page3", 2, 13f, -8f) })
        {
            var page = Make(name, x, 0.5f, z);
            page.layer = PageLayer;
            Trigger(page, 0.5f);
            page.AddComponent<BookPageCollectable>().pageData = new BookPage
            {
                name = "page " + number, pageNumber = number, pageImage = new Texture2D(1, 1) { name = "page " + number }
            };
        }

        owen.AddComponent<AcornTaking>();
        var bookCollector = owen.AddComponent<LiamBookCollector>();
        // These are masks, not layer numbers: 1 << BookLayer is 512, and the page mask 1 <<
        // PageLayer below is 1024.
        Host.SetField(bookCollector, "bookLayer", (LayerMask)(1 << BookLayer));
        Host.SetField(bookCollector, "disparitionParticles", particles);
        var pageCollector = owen.AddComponent<PageCollector>();
        Host.SetField(pageCollector, "bookManager", Make("BookManager", 0, 0, 0).AddComponent<BookManager>());
        Host.SetField(pageCollector, "bookPageLayer", (LayerMask)(1 << PageLayer));
        Host.SetField(pageCollector, "uiDocument", owen.GetComponent<UIDocument>());
        owen.AddComponent<LiamBookInterfaceManager>();
    }

    /// <summary>A door (an Animator) 4 units north of what opens it, and its indicator light beside it.</summary>
    private static void Door(Component opener, string animatorField, bool light)
    {
        // Worked example: PressurePlate at (-5, 0.05, 18) gets PressurePlateDoor at (-5, 1.5, 22)
        // and PressurePlateLight at (-3.5, 2, 18). The names come from the opener's object.
        Vector3 at = opener.transform.position;
        var door = Make(opener.name + "Door", at.x, 1.5f, at.z + 4);
        Host.SetField(opener, animatorField, door.AddComponent<Animator>());
        // Every opener also needs a field named door, which takes the door's transform.
        Host.SetField(opener, "door", door.transform);
        if (light)
        {
            Host.SetField(opener, "indicatorLight", Make(opener.name + "Light", at.x + 1.5f, 2, at.z).AddComponent<Light>());
        }
    }

    /// <summary>
    /// The new() constraint is what AddComponent&lt;T&gt; requires.
    /// </summary>
    private static void Receptacle<T>(string name, float x, float z) where T : Component, new()
    {
        var receptacle = Make(name, x, 0.5f, z);
        Trigger(receptacle, 1);
        receptacle.AddComponent<T>();
        Outlined(receptacle);
    }

    /// <summary>A hedge east of Owen's start, across the way.</summary>
    private static void Hedge(string name, float z, float length)
    {
        var hedge = Make(name, 8, 1, z);
        Box(hedge, 1, 2, length);
        // Reading material creates the renderer's Material, whose color is then set to green.
        hedge.AddComponent<Renderer>().material.color = new Color(0.2f, 0.6f, 0.2f);
        hedge.AddComponent<Haie>();
    }

    private static void Plant(string name, float x)
    {
        var plant = Make(name, x, 0.5f, 3);
        // The plant's own trigger sphere goes into its sphereCollider field.
        Host.SetField(plant.AddComponent<Plant>(), "sphereCollider", Trigger(plant, 0.5f));
    }

    /// <summary>
    /// The outline starts disabled, so it shows only once a script enables it.
    /// </summary>
    private static void Outlined(GameObject g) => g.AddComponent<Outline>().enabled = false;

    /// <summary>A floor of 30 by 20 whose top is at y = 0, with its PlayerDetection trigger on layer 2, baked into the navigation mesh.</summary>
    private static void Board(string name, float z, CameraRotation rotation, GameObject owen)
    {
        var board = Make(name, 0, 0, z);
        // A box 1 high, centred 0.5 down, puts its top face at y = 0, level with the board's
        // origin.
        Box(board, 30, 1, 20).center = new Vector3(0, -0.5f, 0);
        // A thin trigger just above the surface, as wide as the board.
        var detection = Make(name + "Detection", 0, 0.05f, z, board.transform);
        detection.layer = 2;
        Box(detection, 30, 0.1f, 20).isTrigger = true;
        var playerDetection = detection.AddComponent<PlayerDetection>();
        playerDetection.camera = rotation;
        playerDetection.player = owen.transform;
        Host.SetField(playerDetection, "board", board.transform);
        Host.BakeNavMesh(new Vector3(0, 0, z), 30, 20);
    }

    /// <summary>
    /// The position is set before parenting. Unity's one-argument SetParent keeps the world
    /// position, so the given coordinates are world ones.
    /// </summary>
    private static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.SetParent(parent);
        return g;
    }

    private static SphereCollider Trigger(GameObject g, float radius)
    {
        var sphere = g.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = true;
        return sphere;
    }

    private static BoxCollider Box(GameObject g, float x, float y, float z)
    {
        // Both helpers return the collider so callers can set isTrigger or center on it.
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    private static void View(GameObject g, string view)
    {
        var document = g.AddComponent<UIDocument>();
        // Loads UI/<view>.uxml from the folder of the running program, so files for MainMenu, HUD
        // and PauseMenu must be there.
        Host.SetField(document, "visualTreeAsset", Host.LoadView(Path.Combine(AppContext.BaseDirectory, "UI", view + ".uxml")));
    }
}
