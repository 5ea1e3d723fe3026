// The start: does the engine player's part. It registers the game's scenes, built in code since
// engine scenes are not written, loads build index 0 (or the scene named by the first argument)
// and plays the commands read from standard input until they end or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    static readonly Vector3 one = new Vector3(1, 1, 1);
    static readonly Quaternion turned = new Quaternion(0, 0.38268343f, 0, 0.9238795f); // 45° about up

    public static void Main(string[] args)
    {
        Register();
        // A string argument is matched against scene names; with no argument, the boxed 0 selects
        // the first registered scene, Intro. An unknown name only logs a line and loads nothing.
        Engine.Load(args.Length > 0 ? args[0] : (object)0);
        // Engine.quit is checked before each read, so a command that quits the game ends the run
        // without waiting for another line.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            // Parse and lookup failures, such as a missing argument or an unknown object name, are
            // reported, and the loop reads on.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("Bad command: " + line + " (" + e.Message + ")"); }
        }
    }

    // Build order; the last two hold scripts that share PlayerController's mouse buttons.
    public static void Register() => Engine.Register(("Intro", Intro), ("Menu", MenuScene), ("EnterTheBox", EnterTheBox),
        ("Scene", Title), ("CamDrag", CamDrag), ("PickUp", PickUp));

    public static void Run(string line)
    {
        // RemoveEmptyEntries lets several spaces separate words; a blank line gives an empty
        // array, which FirstOrDefault turns into null, the do-nothing case.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            case null: break;
            // Runs up to the given count and stops early once the game quits; for example, frames
            // 50 advances 50 × 0.02 = 1 second of game time at time scale 1.
            case "frames": for (int i = int.Parse(a[1]); i > 0 && !Engine.quit; i--) Engine.Frame(); break;
            case "mouse": Engine.Mouse(F(a[1]), F(a[2])); break;
            // A frame runs at once because Frame clears the down, up and key flags at its end, so
            // scripts see the press in exactly one Update.
            case "press": Engine.Press(int.Parse(a[1])); Engine.Frame(); break;
            case "release": Engine.Release(int.Parse(a[1])); Engine.Frame(); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(a[1])); Engine.Frame(); break;
            case "send": Engine.Send(Find(a[1]), a[2]); break;
            // This is a bare field write: no frame runs and no change event is raised, so the
            // value takes effect only when something reads the slider later.
            case "slide": Find(a[1]).GetComponent<Slider>().value = F(a[2]); break;
            // The player's walking belongs to the character controller, which is not among the scripts.
            case "move": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
            case "show": Console.WriteLine(a.Length > 1 ? Show(Find(a[1])) : Engine.State()); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    /// <summary>
    /// Searches every scene object, inactive ones too, unlike GameObject.Find; prefabs have left
    /// Engine.Objects, and an unknown name throws from First.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    static string Show(GameObject g)
    {
        var s = g.name + (g.activeInHierarchy ? " active" : " inactive") + ", position " + g.transform.position;
        if (g.GetComponent<Rigidbody>() is Rigidbody body)
            s += ", velocity " + body.velocity;
        if (g.GetComponent<Renderer>() is Renderer r)
            s += ", colour " + r.material.color + (r.material.mainTexture ? ", texture " + r.material.mainTexture : "");
        if (g.GetComponent<Text>() is Text t)
            s += ", text \"" + t.text + "\"";
        return s;
    }

    static void Intro()
    {
        var intro = new GameObject("Intro");
        intro.AddComponent<AudioSource>().clip = new AudioClip { name = "intro", length = 1.5f };
        intro.AddComponent<TimesSound>().waitTime = 1;
    }

    static void Title() => new GameObject("Title").AddComponent<titlescreen>().waitTime = 2;

    static void MenuScene()
    {
        var menu = new GameObject("Menu").AddComponent<Menu>();
        menu.newsObject = Label("News");
        // Without NEWS_URL the two URL fields keep Menu's own values; with it, the file names are
        // joined by plain concatenation, so the value needs its own trailing slash.
        var news = Environment.GetEnvironmentVariable("NEWS_URL");
        if (news != null)
        {
            menu.newsUrl = news + "news.html";
            menu.canViewUrl = news + "canview.html";
        }
        new GameObject("Options").AddComponent<Options>().slider = new[] { MakeSlider("Music", 1), MakeSlider("SFX", 1) };
        Setting("RayLength", SettingsOptions.RayLength, 10);
        Setting("TimeScale", SettingsOptions.TimeScale, 1);
        Setting("LauncherForce", SettingsOptions.LauncherForce, 1000);
    }

    static void EnterTheBox()
    {
        var particles = Particles();
        // The 1×2×1 player box is centred at y 1 and spans y 0 to 2; the camera child sits at 1.6
        // inside it.
        var player = Box("FPSController", "Player", 0, 1, 0, new Vector3(1, 2, 1));
        // Obj sets the world position before parenting, and Transform.parent keeps it, so the
        // camera stays at (0, 1.6, 0) and then moves with the player.
        var cam = Obj("FirstPersonCharacter", "MainCamera", 0, 1.6f, 0, player.transform);
        cam.AddComponent<Camera>();
        var hands = Obj("Hands", "Untagged", 0.3f, 1.3f, 0.5f, cam.transform);
        hands.transform.rotation = turned;
        hands.AddComponent<ScaleFixer>().fixedSize = new Vector3(0.2f, 0.2f, 0.4f);
        var controller = cam.AddComponent<PlayerController>();
        controller.weapon = new[] { "Unarmed", "Launcher" };
        controller.weapons = new[] { hands, Obj("LauncherModel", "Untagged", 0.3f, 1.3f, 0.6f, cam.transform) };
        controller.pickupRange = controller.explodeRange = 10;
        controller.launcherForce = 1000;
        (controller.explosionParticles, controller.explosionParticlesBig, controller.explosionParticlesNuke, controller.explosionParticlesMegaNuke) = (particles[0], particles[1], particles[2], particles[3]);
        cam.AddComponent<ClickButton>().range = 10;
        cam.AddComponent<CursorLocker>();
        cam.AddComponent<DrawRay>().drawLength = 10;

        // The reward box is built in the scene and then pulled out by Engine.Prefab, so it is
        // never found, updated or hit and serves only as a template.
        Counters().AddComponent<ChallengeManager>().rewardObject = Engine.Prefab(Box("Reward", "Untagged", 0, 0, 0, one));
        Label("prespawned").AddComponent<PreSpawned>();
        Block("Block", "Destructible&Dragable", 0, 1.6f, 5);
        Block("Crate", "Dragable", -2, 1.6f, 5);
        Block("BigBomb", "BigBomb&Dragable", 2, 1.6f, 5);
        Block("Nuke", "Nuke", -3, 3.6f, 8);
        Block("MegaNuke", "MegaNuke", 3, 3.6f, 8);
        // FarBlock's centre is √(2² + 15²) ≈ 15.1 from the camera at (0, 1.6, 0), beyond the
        // 10-unit ranges above; the Nuke is √77 ≈ 8.8 away, within them.
        Block("FarBlock", "Destructible", 0, 3.6f, 15);

        SpawnButton("BlockButton", -1.5f, MakeSpawner("BlockSpawner", -3, Spawnable("SpawnedBlock", "Destructible&Dragable")));
        SpawnButton("BallButton", 0, MakeSpawner("BallSpawner", 0, Spawnable("BouncyBall", "Dragable")));
        var network = MakeSpawner("NetworkSpawner", 3, Spawnable("NetworkBlock", "Destructible&Dragable"));
        network.isMultiplayer = true;
        SpawnButton("NetworkButton", 1.5f, network);
        var auto = MakeSpawner("BombSpawner", 6, Spawnable("SpawnedBomb", "BigBomb&Dragable")).gameObject.AddComponent<AutoSpawn>();
        auto.PreSpawn = 3;
        auto.spawnTime = 0.5f;

        Trigger("ChallengeZone", -8, 1, 3, new Vector3(3, 2, 3)).AddComponent<ChallengeBlock>();
        // Indicators are numbered 1 to 5 and placed at x = -10 + i, so Indicator3 sits at x -7;
        // all share y 4 and z 6.
        for (int i = 1; i <= 5; i++)
        {
            var indicator = Obj("Indicator" + i, "Untagged", -10 + i, 4, 6);
            indicator.AddComponent<Renderer>();
            var block = indicator.AddComponent<ChallengeBlock>();
            block.isIndicator = true;
            block.myNumber = i;
        }
        // By the box overlap test, the 1×2×1 player enters this zone once its centre drops below y
        // -18, since |y + 20| × 2 must be under 2 + 2.
        var death = Trigger("DeathZone", 0, -20, 0, new Vector3(200, 2, 200)).AddComponent<DeathTrigger>();
        death.explosionParticles = particles[0];
        death.startPos = Obj("PlayerStart", "Untagged", 0, 1, 0).transform;
        var teleporter = Trigger("Teleporter", 0, 0.25f, -4, new Vector3(2, 0.5f, 2)).AddComponent<Teleporter>();
        teleporter.sfx = new AudioClip { name = "teleport", length = 1 };
        teleporter.spawnpoint = Obj("SpawnPoint", "Untagged", 0, 1, -10).transform;
        Trigger("ForcePlate", 6, 0.25f, 3, new Vector3(2, 0.5f, 2)).AddComponent<ForcePlate>().force = 500;
        // The chains sit 2 apart, so each bomb overlaps the other chain's range box: |-6 - (-8)| ×
        // 2 = 4 < 5 + 1.
        ChainBomb("A", -8, particles[1]);
        ChainBomb("B", -6, particles[1]);

        var wall = Box("HoverWall", "Untagged", 0, 6, 10, new Vector3(4, 2, 0.5f));
        var hover = wall.AddComponent<TextureHover>();
        hover.mainTex = wall.GetComponent<Renderer>().material.mainTexture = new Texture { name = "wall" };
        hover.hoverTex = new Texture { name = "wall-hover" };
        new GameObject("Restarter").AddComponent<GameRestarter>();
    }

    static void CamDrag()
    {
        var particles = Particles();
        var player = Obj("Player", "Player", 0, 1, 0);
        var cam = Obj("Camera", "MainCamera", 0, 1.6f, 0, player.transform);
        cam.AddComponent<Camera>();
        var drag = cam.AddComponent<CamDragAndDrop>();
        drag.range = 10;
        drag.player = player;
        drag.playerCam = cam;
        var click = cam.AddComponent<DestroyOnClick>();
        click.range = 10;
        (click.explosionParticles, click.explosionParticlesBig, click.explosionParticlesNuke, click.explosionParticlesMegaNuke) = (particles[0], particles[1], particles[2], particles[3]);
        Counters();
        Block("Block", "Destructible&Dragable", 0, 1.6f, 5);
        Block("BigBomb", "BigBomb", -2, 1.6f, 5);
        Block("Nuke", "Nuke", 2, 1.6f, 5);
        Block("MegaNuke", "MegaNuke", 0, 3.6f, 8);
    }

    static void PickUp()
    {
        // The camera looks along +z from (0, 1, 0), straight at the crate at z 5.
        Obj("Camera", "MainCamera", 0, 1, 0).AddComponent<Camera>().gameObject.AddComponent<PickObjectUp>();
        var crate = Box("Crate", "Untagged", 0, 1, 5, one);
        // The 0.5-high lid spans y 1.5 to 2 and rests on the unit crate's top face; as the crate's
        // child, it moves with it.
        Box("Lid", "Untagged", 0, 1.75f, 5, new Vector3(1, 0.5f, 1), crate.transform);
        Box("Wall", "Untagged", 0, 1, 10, new Vector3(8, 8, 1));
        Box("Lone", "Untagged", 3, 1, 5, one);
    }

    static GameObject Obj(string name, string tag, float x, float y, float z, Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        // Parenting after positioning keeps x, y, z as world coordinates, even for children.
        g.transform.parent = parent;
        return g;
    }

    static GameObject Box(string name, string tag, float x, float y, float z, Vector3 size, Transform parent = null)
    {
        var g = Obj(name, tag, x, y, z, parent);
        // The overlap test reads localScale as the box's full world size, so size gives width,
        // height and depth.
        g.transform.localScale = size;
        g.AddComponent<Collider>();
        g.AddComponent<Renderer>();
        return g;
    }

    // Triggers sit on layer 2 (Ignore Raycast), so aiming passes through them.
    static GameObject Trigger(string name, float x, float y, float z, Vector3 size)
    {
        var g = Box(name, "Untagged", x, y, z, size);
        g.GetComponent<Collider>().isTrigger = true;
        g.layer = 2;
        return g;
    }

    // Blocks rest where they stand: the stand-in's physics has no floor to land on.
    static GameObject Block(string name, string tag, float x, float y, float z)
    {
        var g = Box(name, tag, x, y, z, one);
        g.transform.rotation = turned;
        g.AddComponent<Rigidbody>().useGravity = false;
        return g;
    }

    static GameObject Spawnable(string name, string tag)
    {
        // AddToSpawned is added after the object has left the scene, so Load's Awake pass skips
        // it; each copy made by Instantiate gets its own Awake.
        var g = Engine.Prefab(Block(name, tag, 0, 0, 0));
        g.AddComponent<AddToSpawned>();
        return g;
    }

    static Spawner MakeSpawner(string name, float x, GameObject prefab)
    {
        var spawner = Obj(name, "Untagged", x, 3, 9).AddComponent<Spawner>();
        spawner.ObjectToSpawn = prefab;
        return spawner;
    }

    static void SpawnButton(string name, float x, Spawner spawner)
    {
        var button = Box(name, "Button", x, 0.6f, 6, new Vector3(0.5f, 0.5f, 0.5f));
        button.AddComponent<ButtonScript>().ObjectSpawner = spawner.gameObject;
        button.AddComponent<TextureHover>().isButton = true;
    }

    static void ChainBomb(string name, float x, GameObject particles)
    {
        var range = Trigger("Chain" + name, x, 1, 12, new Vector3(5, 5, 5));
        range.AddComponent<BombChainReaction>();
        var bomb = Box("Bomb" + name, "BigBomb", x, 1, 12, one, range.transform).AddComponent<Bomb>();
        bomb.parent = range;
        bomb.explosionParticles = particles;
    }

    /// <summary>
    /// The four templates come in a fixed order, 0 Explosion, 1 BigExplosion, 2 NukeExplosion, 3
    /// MegaNukeExplosion, which callers rely on when indexing; each carries DestroyAfterTime with
    /// time 2.
    /// </summary>
    static GameObject[] Particles() => new[] { "Explosion", "BigExplosion", "NukeExplosion", "MegaNukeExplosion" }.Select(name =>
    {
        var g = Engine.Prefab(new GameObject(name));
        g.AddComponent<DestroyAfterTime>().time = 2;
        return g;
    }).ToArray();

    static GameObject Counters()
    {
        // Returns the manager so EnterTheBox can add ChallengeManager to it; the spawned and
        // exploded labels are separate objects.
        var manager = Obj("Manager", "Untagged", 0, 5, 20);
        manager.AddComponent<Spawned_Exploded>();
        Label("spawned");
        Label("exploded");
        return manager;
    }

    static GameObject Label(string name)
    {
        var g = new GameObject(name);
        g.AddComponent<Text>();
        return g;
    }

    static GameObject MakeSlider(string name, float value)
    {
        var g = new GameObject(name);
        g.AddComponent<Slider>().value = value;
        return g;
    }

    static void Setting(string name, SettingsOptions type, float value)
    {
        var g = MakeSlider(name, value);
        var setting = g.AddComponent<SliderValueText>();
        setting.settingsType = type;
        setting.slider = g.GetComponent<Slider>();
        setting.text = g.AddComponent<Text>();
        setting.refreshTime = 0.1f;
        setting.timeBeforeStart = 0.1f;
    }
}
