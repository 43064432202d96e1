// Does Unity's part and no more: builds the level menu scene that the scripts expect, runs Awake
// and Start, then presses a ButtomManager button or swipes for each line read, and prints what a
// player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Builds the scene, prints the state, then runs one command per input line until end of input.
    /// "name n" sends message name with the int n, and any other line sends its first word alone,
    /// so "SetCion 500" calls SetCion(int) and "btnHome" calls btnHome().
    /// </summary>
    public static void Main()
    {
        Build();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Extra spaces are dropped; a blank line gives no words and is skipped without
            // printing.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                // A swipe needs exactly four numbers; "swipe 1 2" falls to the last branch and
                // sends a message named swipe.
                if (words[0] == "swipe" && words.Length == 5)
                {
                    var p = words.Skip(1).Select(float.Parse).ToArray();
                    Swipe(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]));
                }
                else if (words.Length == 2 && int.TryParse(words[1], out int value))
                    ButtomManager.ins.gameObject.SendMessage(words[0], value);
                else
                    ButtomManager.ins.gameObject.SendMessage(words[0]);
            }
            catch (Exception e)
            {
                // A bad number or a handler that throws is reported, and the loop goes on.
                Console.WriteLine("error: " + e.Message);
            }
            Show();
        }
    }

    public static void Build()
    {
        // SetScenes clears every object first, so Build can run again for each test.
        SceneManager.SetScenes("LevelMenu", "Level1", "Level2", "MiniGame");
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        var lev = new GameObject("LevelManager").AddComponent<LevelManager>();
        lev.PopUp = new GameObject("PopUp");
        foreach (var name in new[] { "NewWorldCanvas", "InsufficientCoins", "IAP", "MiniGameCanvas", "NoInternet", "Loading" })
        {
            var panel = Child(lev.PopUp, name);
            panel.SetActive(false);
            // Each name must be a public LevelManager field; any other name gives null, and
            // SetValue then throws.
            typeof(LevelManager).GetField(name).SetValue(lev, panel);
        }
        lev.PopUp.SetActive(false);
        lev.gameObject.AddComponent<PopUpScript>().PopUp = lev.PopUp.transform;
        lev.CoinsText = new GameObject("CoinsText").AddComponent<TextMesh>();
        lev.MiniGameText = new GameObject("MiniGameText").AddComponent<TextMesh>();

        var levels = new GameObject("Levels");
        // Level objects named 1 to 126 each hold Lock as child 0; TotalHeartCheck walks these
        // names upward until Find fails.
        for (int i = 1; i <= 126; i++)
        {
            var level = Child(levels, i.ToString());
            level.AddComponent<LockedLevels>().Lock = Child(level, "Lock");
        }

        var unlockWorld = new GameObject("UnlockWorld");
        foreach (var name in new[] { "Title", "Icon", "Coin" })
            Child(unlockWorld, name);
        Child(Child(unlockWorld, "Price"), "PriceText").AddComponent<TextMesh>().text = "300";
        var button = Child(unlockWorld, "UnlockButton");
        button.AddComponent<ButtomManager>().obj = new GameObject("FreeCoinsButton");

        var audio = new GameObject("AudioManager");
        audio.AddComponent<AudioManger>().Cut = audio.AddComponent<AudioSource>();
        var services = new GameObject("Services");
        services.AddComponent<Android_Unity_Ads>();
        services.AddComponent<UnityAdManager>();
        services.AddComponent<Purchaser>();

        // Layer 8 makes the blade's mask 1 << 8 = 256, which matches only the rope; the box spans
        // y 0 to 2 and x -0.05 to 0.05.
        var rope = new GameObject("Rope") { layer = 8 };
        rope.transform.position = new Vector3(0, 1, 0);
        rope.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 2);
        rope.AddComponent<Rope>();
        var blade = new GameObject("Blade");
        Child(blade, "Trail");
        Child(blade, "Particles").AddComponent<ParticleSystem>();
        blade.AddComponent<InputManager>().mask = 1 << rope.layer;

        // AddComponent already ran each Awake, but nothing runs Start, so it is sent by hand to
        // these three objects only.
        foreach (var o in new[] { lev.gameObject, button, blade })
            o.SendMessage("Start");
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // One FixedUpdate each: move to a, press, move to b, let go.
    public static void Swipe(Vector2 a, Vector2 b)
    {
        var blade = GameObject.Find("Blade");
        // Input is static, so each step sets the position and button 0 before the blade's
        // FixedUpdate reads them, and the swipe ends with the button up.
        foreach (var (position, pressed) in new[] { (a, false), (a, true), (b, true), (b, false) })
        {
            Input.mousePosition = position;
            Input.mouseButtons[0] = pressed;
            blade.SendMessage("FixedUpdate");
        }
    }

    static void Show()
    {
        var lev = UnityEngine.Object.FindObjectOfType<LevelManager>();
        // Panels are listed by their own active flag, so they show even while PopUp is hidden.
        var panels = Enumerable.Range(0, lev.PopUp.transform.childCount).Select(lev.PopUp.transform.GetChild)
            .Where(p => p.gameObject.activeSelf).Select(p => p.gameObject.name);
        // Gives the highest n from 1 to 9 whose World pref is 1; n = 1 always matches, so Last
        // never throws.
        int world = Enumerable.Range(1, 9).Last(n => n == 1 || PlayerPrefs.GetInt("World" + n) == 1);
        // Find skips inactive objects, so a broken rope reads as cut.
        Console.WriteLine("coins " + lev.CoinsText.text + ", world " + world + ", mini game plays " + lev.MiniGameText.text
            + ", latest level " + lev.LatestLevel.name + ", scene " + SceneManager.GetActiveScene().name
            + ", popup " + (lev.PopUpActive ? "shown" : "hidden") + ", panels [" + string.Join(", ", panels)
            + "], rope " + (GameObject.Find("Rope") == null ? "cut" : "whole"));
    }
}
