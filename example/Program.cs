// The host's part, which Unity's scenes and player do for the game: builds the three scenes
// in code, plays them from typed input and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Example
{
    public static void Main()
    {
        // Register must run before the first Step, because LoadScene only records the name and
        // LoadPending, at the end of that Step, leaves the scene as it is for a name missing from
        // scenes.
        Register();
        SceneManager.LoadScene("Title");
        // This frame runs with no objects; Title is built at its end, so the first screen shows
        // Title's objects before any of their scripts has had Start.
        PlayerLoop.Step();
        Console.WriteLine(Screen());
        string line;
        // hasQuit is checked before each read, so once a button quits, lines still waiting in the
        // input are never read.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Application.hasQuit ? "quit" : Screen());
        }
    }

    public static void Register()
    {
        SceneManager.scenes["Title"] = Title;
        SceneManager.scenes["Opening"] = Opening;
        SceneManager.scenes["Game"] = Game;
    }

    // "H V N" holds the arrow keys for N frames, "click NAME" clicks a button.
    public static void Play(string line)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1]);
        }
        else if (words.Length == 3 && int.TryParse(words[0], out int h) && int.TryParse(words[1], out int v) && int.TryParse(words[2], out int n))
        {
            // Example: "1 -1 50" holds right and down for 50 frames, one second at Time.deltaTime
            // of 0.02 s; the numbers are stored as typed, not clamped to -1..1.
            Input.axes["Horizontal"] = h;
            Input.axes["Vertical"] = v;
            for (int i = 0; i < n; i++)
            {
                PlayerLoop.Step();
            }
            // Clearing releases the keys, so frames run later by Click or by the next command see
            // no input.
            Input.axes.Clear();
        }
        else
        {
            Console.WriteLine("type H V N or click NAME");
        }
    }

    // A button runs what its onClick runs in Unity, in one frame.
    static void Click(string name)
    {
        // Only active objects count, and with duplicate names the one created first wins; a hidden
        // button such as next is reported as missing.
        GameObject button = PlayerLoop.objects.Find(o => o.activeSelf && o.name == name);
        ChangeScene change = button?.GetComponent<ChangeScene>();
        Close close = button?.GetComponent<Close>();
        if (change == null && close == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        change?.Load();
        close?.PushClose();
        // One frame lets the press take effect; a scene asked for is only swapped in at the end of
        // a Step.
        PlayerLoop.Step();
    }

    public static string Screen()
    {
        // gameState is a static of PlayerController, not part of a scene, so it also shows on
        // Title and Opening with whatever value it last had.
        string screen = "scene " + SceneManager.sceneName + ", gameState " + PlayerController.gameState;
        foreach (GameObject o in PlayerLoop.objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // Each active object adds a line such as "  diver (0.00, -0.02)", followed by its text
            // or, in brackets, its sprite's name.
            screen += $"\n  {o.name} ({o.transform.position.x:F2}, {o.transform.position.y:F2})" + (text != null ? " " + text.text : "") + (image != null ? " [" + image.sprite.name + "]" : "");
        }
        return screen;
    }

    /// <summary>
    /// The GameObject constructor adds the object to PlayerLoop.objects, so every object made here
    /// joins the scene being built.
    /// </summary>
    static GameObject Make(string name, float x, float y)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0f);
        return o;
    }

    static void Title()
    {
        Make("start", 0f, -1f).AddComponent<ChangeScene>().SceneName = "Opening";
        Make("quit", 0f, -2f).AddComponent<Close>();
        // Its ready flag is true, unlike the gate of the Game scene.
        Gate(3f, -3f, true);
    }

    static void Opening()
    {
        GameObject video = Make("video", 0f, 0f);
        // At 0.02 s a frame, the 3-second clip reaches its end after about 150 Updates.
        video.AddComponent<VideoPlayer>().length = 3.0;
        video.AddComponent<Video>().nextSceneName = "Game";
    }

    static void Game()
    {
        Make("screen", 0f, 0f).AddComponent<ScreenManager>();
        GameObject diver = Make("diver", 0f, 0f);
        // The tag lets FindGameObjectWithTag("Player") return the diver; its Rigidbody2D keeps the
        // default gravityScale of 1, so the loop's gravity pulls it down.
        diver.tag = "Player";
        diver.AddComponent<Rigidbody2D>();
        diver.AddComponent<Collider2D>();
        diver.AddComponent<PlayerController>();
        CameraManagere camera = Make("camera", 0f, 0f).AddComponent<CameraManagere>();
        // x and y start at 0; the camera test expects z to stay at -10 while the camera follows.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        // The camera test checks these as the bounds: x within -4..8 and y within -4..0.
        camera.leftlimit = -4f;
        camera.rightLimit = 8f;
        camera.topLimit = 0f;
        camera.bottomLimit = -4f;
        // Example: fish starts at x -8 moving 1 toward the limit 10; fish2 starts at 10 moving
        // -1.5 toward -8.
        Fish("fish", -8f, -2f, 1f, 10f);
        Fish("fish2", 10f, -3f, -1.5f, -8f);
        Gate(-3f, -5f, false);
        Item("bottle", 3f, 0f, 1);
        Item("bag", 6f, -1f, 2);
        Item("line", -3f, -2f, 3);
        Item("bottle2", 9f, -3f, 1);

        // The same Sprite object is shown first and handed to the manager as the start image.
        Sprite start = new Sprite { name = "start" };
        GameObject image = Make("image", 0f, 0f);
        image.AddComponent<Image>().sprite = start;
        GameObject next = Make("next", 0f, -1f);
        next.AddComponent<ChangeScene>().SceneName = "Title";
        // While hidden, Click treats it as missing; the timer test finds it active once time is
        // up.
        next.SetActive(false);
        GameManager manager = Make("manager", 0f, 0f).AddComponent<GameManager>();
        manager.mainImage = image;
        manager.gameStartImage = start;
        manager.timeUpImage = new Sprite { name = "timeUp" };
        manager.nextButton = next;
        manager.NavText = Label("navText", "");
        manager.petText = Label("petText", "0");
        manager.rejiText = Label("rejiText", "0");
        manager.itoText = Label("itoText", "0");
        // The label starts at "30", matching gameTime.
        manager.timerText = Label("timerText", "30");
        manager.gameTime = 30f;
    }

    static void Gate(float x, float y, bool ready)
    {
        GameObject bubble = Make("bubble", 0f, 0f);
        bubble.AddComponent<Rigidbody2D>().gravityScale = 0f;
        bubble.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        // Once removed, the template gets no messages and no physics, yet Instantiate still copies
        // its zero gravityScale and 0.5 box into each clone.
        PlayerLoop.objects.Remove(bubble); // a prefab, kept out of the scene
        GateController gate = Make("gate", x, y).AddComponent<GateController>();
        gate.bubble = bubble;
        gate.ready = ready;
        gate.delayTime = 1f;
        gate.deleteTime = 3f;
    }

    static void Fish(string name, float x, float y, float moveX, float limit)
    {
        FishMove fish = Make(name, x, y).AddComponent<FishMove>();
        fish.moveX = moveX;
        // right follows the sign of moveX: true for fish, false for fish2.
        fish.right = moveX > 0f;
        fish.limit = limit;
        fish.startPosX = x;
    }

    static void Item(string name, float x, float y, int itemNumber)
    {
        GameObject item = Make(name, x, y);
        // An item has a Collider2D but no Rigidbody2D, so gravity leaves it where it is made.
        item.tag = "Item";
        item.AddComponent<Collider2D>();
        item.AddComponent<ItemController>().itemNumber = itemNumber;
    }

    static Text Label(string name, string text)
    {
        Text label = Make(name, 0f, 0f).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
