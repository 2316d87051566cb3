// Plays Unity's part for Boyebots: lays out the menu and MainLevel in code, reads commands and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// The one UIManager that Menu creates; Command's start and exit go through it, so Menu must
    /// run before any command.
    /// </summary>
    static UIManager menu;
    const string usage = "takes: start | exit | N KEY... (holds keys W A D E Alpha1 Alpha2 Alpha3 for N frames)";

    public static void Main()
    {
        Menu();
        Console.WriteLine(usage);
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Command(line.Trim()));
        }
    }

    public static void Menu()
    {
        SceneManager.LoadScene("Menu");
        menu = new GameObject("Canvas").AddComponent<UIManager>();
    }

    public static string Command(string line)
    {
        if (line == "start")
        {
            menu.StartLevel("MainLevel");
            // LoadScene empties every object, so the level is laid out only after StartLevel has
            // switched the scene to MainLevel; if the scene didn't change, nothing is built.
            if (SceneManager.sceneName == "MainLevel") Level();
            return State();
        }
        if (line == "exit")
        {
            menu.ExitGame();
            return "the game quit";
        }
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Any other line must be a frame count of zero or more followed by KeyCode names, matched
        // case by case: "30 D E" gives 30 frames with D and E, while "-1", "x" or "30 Q" get the
        // usage text.
        if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0 || !words.Skip(1).All(Enum.GetNames<KeyCode>().Contains))
        {
            return usage;
        }
        // Every listed key counts as newly pressed in the first of the N frames only, since each
        // frame ends by clearing that set. Letting all keys go afterwards makes the next command
        // press them anew, so "20 D" then "1 D" gives D a fresh press.
        Input.Hold(words.Skip(1).Select(word => Enum.Parse<KeyCode>(word)).ToArray());
        for (int i = 0; i < frames; i++) SceneManager.Frame();
        Input.Hold();
        return State();
    }

    static string State()
    {
        var lines = new List<string> { $"scene {SceneManager.sceneName}, camera follows {Camera.main?.GetComponent<CameraController>().player?.name ?? "nobody"}" };
        // Skips objects that carry their own Animator or SpriteRenderer, which are the sprite
        // children made by Child, so each bot, switch and barrier is listed once.
        foreach (var o in SceneManager.objects.Where(o => !o.GetComponent<Animator>() && !o.GetComponent<SpriteRenderer>()))
        {
            var p = o.transform.position;
            var line = $"  {o.name} at ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})";
            if (o.GetComponent<PlayerController>())
            {
                // Only the bot's integer Animator parameters are shown, such as its state number;
                // bools and triggers are left out.
                line += " " + string.Join(" ", o.GetComponentInChildren<Animator>().parameters.Where(v => v.Value is int).Select(v => $"{v.Key} {v.Value}"));
            }
            var sprite = o.GetComponentInChildren<SpriteRenderer>();
            // Only an object with a SpriteRenderer below it, here the barrier, reports whether its
            // sprite and its own BoxCollider are on.
            if (sprite) line += $", sprite {(sprite.enabled ? "on" : "off")}, collider {(o.GetComponent<BoxCollider>().enabled ? "on" : "off")}";
            lines.Add(line);
        }
        return string.Join(Environment.NewLine, lines);
    }

    // MainLevel, left to right: Zappy's wall, node and barrier; Big's plate and platform; Lil's button, door and the End.
    static void Level()
    {
        // The main floor spans x -20 to 0.5 with its top at y 0, and the low floor spans x 2.5 to
        // 20 with its top at -0.5. The gap between them is where the platform sits.
        Box<BoxCollider>("Floor", -9.75f, -0.5f, 20.5f, 1).tag = "Floor";
        Box<BoxCollider>("Low floor", 11.25f, -1, 17.5f, 1).tag = "Floor";
        // The wall's right face is at x -16.5, so a bot one unit wide stops with its centre at
        // -16.
        Box<BoxCollider>("Wall", -17, 3, 1, 6);
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(5, 0, -25);
        var follow = camera.AddComponent<CameraController>();
        (follow.one, follow.two, follow.three) = (KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3);
        follow.bot1 = Bot("LilBoye", "Player", 5, 3, 5, camera);
        follow.bot2 = Bot("BigBoye", "Player", -5, 0.5f, 3, camera);
        follow.bot3 = Bot("ZappyBoye", "LightningPlayer", -14, 0.5f, 4, camera);
        new GameObject("Background").AddComponent<BGC>().cam = camera.AddComponent<Camera>();

        Switch("Button", "button", 1, 8, 0);
        Interactive("Door", "door", 1, 9.6f, 1.5f, 1, 4);
        Switch("Plate", "pressure", 2, -2, 0.5f);
        Interactive("Second door", "door", 2, 18, 1.5f, 1, 4);
        var electric = new GameObject("Electric").AddComponent<ParticleSystem>();
        // Kept out of the scene list, Electric gets no frames and isn't listed. The node is handed
        // it as the original for copies, and the copies do join the scene: a test finds one at the
        // node's x.
        SceneManager.objects.Remove(electric.gameObject);
        Switch("Node", "node", 3, -9.6f, 0.5f).electric = electric;
        var barrier = Interactive("Barrier", "lightning", 3, -8, 2, 1, 4);
        Child(barrier.gameObject, "Barrier sprite").AddComponent<SpriteRenderer>();

        // Centred at y -5 and 10 tall, the platform fills x 0.5 to 2.5 with its top at 0, level
        // with the main floor. No switch in this level uses its ID 0.
        var platform = Interactive("Platform", "platform", 0, 1.5f, -5, 2, 10);
        (platform.gameObject.tag, platform.distance, platform.moveSpeed, platform.platformVertical, platform.initActive) = ("Floor", 3, 2, true, true);
        // A trigger box just above the platform top, tagged Platform and parented to it so it
        // rides along; SetParent keeps its world position.
        var ride = Box<BoxCollider>("Platform top", 1.5f, 0.5f, 1, 1, true);
        ride.tag = "Platform";
        ride.transform.SetParent(platform.transform);
        Box<BoxCollider>("End", 14, 0.5f, 1, 2, true).AddComponent<End>();
    }

    static GameObject Box<T>(string name, float x, float y, float width, float height, bool trigger = false) where T : Collider
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y);
        var box = o.AddComponent<T>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return o;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.position = parent.transform.position;
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Bot(string name, string tag, float x, float y, float speed, GameObject camera)
    {
        var bot = Box<CharacterController>(name, x, y, 1, 1);
        bot.tag = tag;
        Child(bot, name + " sprite").AddComponent<Animator>();
        var c = bot.AddComponent<PlayerController>();
        (c.speed, c.jHeight, c.gravity, c.terminalVelocity, c.hForce, c.objectHeight, c.friction) = (speed, 10, 0.5f, -10, 0.5f, 1, 0.2f);
        (c.up, c.left, c.right, c.cam) = (KeyCode.W, KeyCode.A, KeyCode.D, camera);
        return bot;
    }

    static ButtonController Switch(string name, string type, int id, float x, float y)
    {
        var o = Box<BoxCollider>(name, x, y, 1, 1, true);
        Child(o, name + " sprite").AddComponent<Animator>();
        var s = o.AddComponent<ButtonController>();
        (s.type, s.ID, s.interact) = (type, id, KeyCode.E);
        return s;
    }

    static InteractiveObjectController Interactive(string name, string type, int id, float x, float y, float width, float height)
    {
        // Solid and tagged InteractiveObject; with distance 5, the tests see doors move between y
        // 1.5 and 6.5.
        var o = Box<BoxCollider>(name, x, y, width, height);
        o.tag = "InteractiveObject";
        var i = o.AddComponent<InteractiveObjectController>();
        (i.type, i.buttonID, i.distance, i.moveSpeed) = (type, id, 5, 5);
        return i;
    }
}
