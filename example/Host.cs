using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part: builds the scene from blank placeholders, runs frames and passes on the player's taps.
/// Commands, one a line: "tap NAME", "tap X Y" (screen pixels), "wait N" (frames of 0.02 s).
/// </summary>
public static class Host
{
    /// <summary>
    /// Every object made through Button, including pressed looks and nested copies. Build clears it
    /// so a rebuilt scene keeps no old entries, and Status prints the active ones by name.
    /// </summary>
    static readonly List<GameObject> buttons = new List<GameObject>();
    /// <summary>
    /// The lights child of the Light object; Status reports its activeSelf as on or off.
    /// </summary>
    static GameObject light;

    public static void Main()
    {
        manager game = Build();
        // One frame runs before the first status, so each active script has had its Start and one
        // FixedUpdate and Update.
        Wait(1);
        Console.WriteLine(Status(game));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                // Command returns null on success, so the status is printed then; after an error
                // only the message is printed.
                Console.WriteLine(Command(line.Trim()) ?? Status(game));
            }
        }
    }

    /// <summary>Runs one command; returns what was wrong with it, or null.</summary>
    static string Command(string line)
    {
        // At most two parts, so a name with a space stays whole: "tap Play again" gives "tap" and
        // "Play again".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] point = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A negative or non-numeric count such as "wait -1" falls through to "unknown command".
        if (words[0] == "wait" && int.TryParse(rest, out int frames) && frames >= 0)
        {
            Wait(frames);
        }
        else if (words[0] == "tap" && point.Length == 2 && float.TryParse(point[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(point[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            Tap(new Vector3(x, y, 0f));
        }
        else if (words[0] == "tap" && rest.Length > 0)
        {
            return Tap(rest) ? null : "no active object named " + rest;
        }
        else
        {
            return "unknown command: " + line;
        }
        return null;
    }

    /// <summary>The scene: the manager and its buttons, prefabs for cars, spawners and messages, the intro, light and music.</summary>
    public static manager Build()
    {
        Engine.NewScene();
        buttons.Clear();
        GameObject camera = Make("Main Camera", 0f, 20f, 0f);
        camera.tag = "MainCamera";
        // With the 1080-pixel screen height this gives 2 × 6.13125 / 1080 ≈ 0.01135 world units
        // per pixel, about 88.07 pixels per unit.
        camera.AddComponent<Camera>().orthographicSize = 6.13125f;
        for (int digit = 0; digit < 10; digit++)
        {
            // The digit sits at index 2 of each name, the character that Panel reads.
            Make("No" + digit, 0f, -50f, 0f);
        }
        foreach (Vector3 exit in new[] { new Vector3(-14.85f, 0.1f, 14.85f), new Vector3(14.85f, 0.1f, -14.85f), new Vector3(14.85f, 0.1f, 14.85f), new Vector3(-14.85f, 0.1f, -14.85f) })
        {
            // Spheres of radius 3.5 at the four corners ±14.85. Layer 2 lets raycasts pass over
            // them, but Engine.Collide does not check layers, so cars still touch them.
            Make("Destroyer", exit.x, exit.y, exit.z, 3.5f).layer = 2;
        }

        // The cars are built as prefabs and assigned first. Then Prefab(spawnerPrefab) takes the
        // spawner itself out of the scene, so it exists only as the template given to the manager
        // and the tutorial.
        GameObject spawnerPrefab = Make("CarSpawner", 0f, 0f, 0f);
        CarSpawner spawner = spawnerPrefab.AddComponent<CarSpawner>();
        // One Pivot prefab is shared as the clone field of every car.
        GameObject pivot = Prefab(Make("Pivot", 0f, 0f, 0f));
        spawner.Car1 = Car("Car1", "Car", pivot);
        spawner.Car3 = Car("Car3", "Car", pivot);
        spawner.Car4 = Car("Car4", "Car", pivot);
        spawner.Car5 = Car("Car5", "Car", pivot);
        spawner.Car6 = Car("Car6", "Car", pivot);
        spawner.Car7 = Car("Car7", "Car", pivot);
        // Car8 is the only car tagged Police; Status lists cars of both tags.
        spawner.Car8 = Car("Car8", "Police", pivot);
        spawner.Car9 = Car("Car9", "Car", pivot);
        spawner.Car10 = Car("Car10", "Car", pivot);
        Prefab(spawnerPrefab);

        // A radius-3 sphere at the origin on layer 2: taps pass through it, while the cars'
        // ScoreHit children still collide with it.
        GameObject managerObject = Make("Manager", 0f, 0.1f, 0f, 3f);
        managerObject.layer = 2;
        manager game = managerObject.AddComponent<manager>();
        game.timeS = game.timeSs = 40;
        game.CarSpawner = spawnerPrefab;
        game.ScoreBag = Prefab(Make("ScoreBag", 0f, 0f, 0f));
        game.Pauser = Prefab(Make("Pauser", 0f, 0f, 0f));
        // MakePrefab only changes scene membership, so a component added after it is still copied
        // by Instantiate.
        game.Pauser.AddComponent<pauser>();
        game.IGPage = Message("IGPage");
        game.FBPage = Message("FBPage");
        game.ShareBSSpawn = Message("ShareBSSpawn");
        game.Play = Button("Play", 0f, 0f, true);
        game.PlayAgain = Button("Play again", 0f, 0f, false);
        game.Home = Button("Home", 0f, -2.5f, false);
        // A second Home under PlayAgain is active in the hierarchy only while PlayAgain is, and
        // Status lists it under the same name.
        Button("Home", 0f, -2.5f, true).transform.parent = game.PlayAgain.transform;
        game.Pause = Button("Pause", 0f, 5f, false);
        // On and Off start active at the same spot. Raycast keeps a hit only on a strictly nearer
        // distance, so a tap there finds On, which was made first.
        game.SoundOn = Button("On", 0f, 5f, true);
        game.SoundOff = Button("Off", 0f, 5f, true);
        game.Social = Make("Social", 0f, 5f, -5f);
        game.Social.SetActive(false);
        // Button first places IG at world (-1, 5, -5), and setting the parent keeps that world
        // pose.
        Button("IG", -1f, -5f, true).transform.parent = game.Social.transform;
        Button("FB", 1f, -5f, true).transform.parent = game.Social.transform;
        game.ShareBS = Button("ShareBS", -3f, -3f, false);
        game.RateUs = Button("RateUs", 3f, -3f, false);
        // Radius 0 means Make adds no collider, so Best can never be hit by a tap.
        game.Best = Button("Best", 0.1f, 4f, true, 0f);
        // Each pressed look copies its button's x and z, has no collider and starts inactive.
        game.PlayPress = Pressed("PlayPress", game.Play);
        game.PlayAgainPress = Pressed("PlayAgainPress", game.PlayAgain);
        game.HomePress = Pressed("HomePress", game.Home);

        // The tutorial shares the spawner prefab and the Pause button with the manager.
        tutorial intro = Make("Tutorial", 0f, 0f, 0f).AddComponent<tutorial>();
        intro.CarSpawner = spawnerPrefab;
        intro.Pause = game.Pause;
        intro.FSlide = Prefab(Make("FSlide", 0f, 0f, 0f));
        intro.SSlide = Prefab(Make("SSlide", 0f, 0f, 0f));
        intro.TSlide = Prefab(Make("TSlide", 0f, 0f, 0f));
        intro.FoSlide = Prefab(Make("FoSlide", 0f, 0f, 0f));

        Lights lamp = Make("Light", 0f, 0f, 8f).AddComponent<Lights>();
        // The chained assignment stores the same object in the Lights script and in the static
        // field that Status reads.
        light = lamp.lights = Make("lights", 0f, 0f, 8f);
        light.transform.parent = lamp.transform;
        GameObject music = Make("Music", 0f, 0f, 0f);
        music.AddComponent<AudioSource>();
        // Status reads mute from this object's AudioSource.
        music.AddComponent<Sound>();
        return game;
    }

    static GameObject Make(string name, float x, float y, float z, float radius = 0f)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        // A radius of 0 or less leaves the object without a collider.
        if (radius > 0f)
        {
            made.AddComponent<SphereCollider>().radius = radius;
        }
        return made;
    }

    static GameObject Prefab(GameObject prefab)
    {
        Engine.MakePrefab(prefab);
        return prefab;
    }

    /// <summary>Buttons float above the road, so that a tap meets them before any car.</summary>
    static GameObject Button(string name, float x, float z, bool active, float radius = 0.8f)
    {
        // A ray starts at the camera height of 20 and points down. It reaches a button at y 5 with
        // radius 0.8 at distance 14.2, and a car at y 0.1 with radius 0.5 at 19.4, so Raycast
        // picks the button.
        GameObject button = Make(name, x, 5f, z, radius);
        button.SetActive(active);
        buttons.Add(button);
        return button;
    }

    /// <summary>A button's pressed look lies on it, as its child.</summary>
    static GameObject Pressed(string name, GameObject button)
    {
        GameObject pressed = Button(name, button.transform.position.x, button.transform.position.z, false, 0f);
        pressed.transform.parent = button.transform;
        return pressed;
    }

    static GameObject Message(string name)
    {
        GameObject message = Make(name, 0f, 0f, 0f);
        message.AddComponent<InfoS>();
        return Prefab(message);
    }

    /// <summary>A car: its collider, a ScoreHit child that meets the Manager at the crossing, and hidden crash particles.</summary>
    static GameObject Car(string name, string tag, GameObject pivot)
    {
        // Radius 0.5 at y 0.1, with a Rigidbody whose velocity Engine.Frame applies each step. The
        // car and its children share one root, so Collide never pairs them with each other.
        GameObject car = Make(name, 0f, 0.1f, 0f, 0.5f);
        car.tag = tag;
        car.AddComponent<Rigidbody>();
        CarS script = car.AddComponent<CarS>();
        script.clone = pivot;
        GameObject scoreHit = Make("ScoreHit", 0f, 0.1f, 0f, 0.1f);
        scoreHit.layer = 2;
        scoreHit.transform.parent = car.transform;
        script.ParticleHit = Make("ParticleHit", 0f, 0.1f, 0f);
        script.ParticleHit.tag = "Particle System";
        script.ParticleHit.AddComponent<ParticleSystem>();
        script.ParticleHit.SetActive(false);
        script.ParticleHit.transform.parent = car.transform;
        return Prefab(car);
    }

    public static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Presses on a screen point, and releases on the next frame.</summary>
    public static void Tap(Vector3 screenPoint)
    {
        // A tap spans two frames: the first sees GetMouseButtonDown and the second
        // GetMouseButtonUp. Frame clears both flags after Update, so each is seen exactly once,
        // and time moves 0.04 s.
        Engine.Press(screenPoint);
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    /// <summary>Taps where the named active object is seen.</summary>
    public static bool Tap(string name)
    {
        // Find returns only active objects, so a hidden button gives false.
        GameObject target = GameObject.Find(name);
        if (target != null)
        {
            // Home at world (0, 5, -2.5) maps to screen (960, 540 - 2.5 × 88.07) ≈ (960, 319.8).
            Tap(Camera.main.WorldToScreenPoint(target.transform.position));
        }
        return target != null;
    }

    /// <summary>The digits drawn under the named panel, read left to right; "-" where there is none.</summary>
    public static string Panel(string name)
    {
        GameObject panel = GameObject.Find(name);
        if (panel == null)
        {
            return "-";
        }
        // Children come in index order and are sorted by world x below, so digits read left to
        // right whatever their creation order.
        IEnumerable<Transform> digits = Enumerable.Range(0, panel.transform.childCount).Select(panel.transform.GetChild);
        // The third character of each name, so "No4(Clone)" gives "4".
        return string.Concat(digits.OrderBy(d => d.position.x).Select(d => d.name.Substring(2, 1)));
    }

    public static string Status(manager game)
    {
        // Cars of both tags, sorted by name, each with world x and z and CarS.speed to one decimal
        // in the invariant culture.
        var cars = GameObject.FindGameObjectsWithTag("Car").Concat(GameObject.FindGameObjectsWithTag("Police")).OrderBy(c => c.name)
            .Select(c => string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2:0.0}, {3:0.0}) {4:0.0}", c.name, c.tag, c.transform.position.x, c.transform.position.z, c.GetComponent<CarS>().speed));
        // Top-level active clones other than Pivot clones, such as spawned prefabs.
        var up = Engine.objects.Where(o => o.activeInHierarchy && o.transform.parent == null && o.name.EndsWith("(Clone)") && !o.name.StartsWith("Pivot"));
        GameObject best = GameObject.Find("BestScoreBag");
        // Time.time / deltaTime is the frame count, for example 0.5 / 0.02 = 25. The best panel
        // shows only while BestScoreBag exists with x below 50, otherwise "-". Best reads 0 when
        // it was never saved.
        return $"frame {Time.time / Time.deltaTime:0} game {game.game} score {game.score} pause {game.pause} best {PlayerPrefs.GetInt("Best")}"
            + $" | score panel {Panel("ScoreBag")} best panel {(best != null && best.transform.position.x < 50f ? Panel("BestScoreBag") : "-")}"
            + $" | buttons {string.Join(", ", buttons.Where(b => b.activeInHierarchy).Select(b => b.name))}"
            + $" | up {string.Join(", ", up.Select(o => o.name))} | light {(light.activeSelf ? "on" : "off")}"
            + $" | muted {GameObject.Find("Music").GetComponent<AudioSource>().mute} | cars {string.Join("; ", cars)}";
    }
}
