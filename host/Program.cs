// The example host: it does the engine host's part for this project and no more. It loads the first
// scene, runs frames, takes typed commands from standard input and prints the screen.
// dotnet run --project host -- [--data DIR] [--days N] [--no-time-server]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the game from a console. It parses the options, points the engine at a save directory and
/// the project's StreamingAssets folder, starts the time server unless it is turned off, loads the
/// first scene and steps one frame. Each input line then has its # comment stripped, is split into
/// words, echoed and dispatched by Run. Input commands step the engine one frame after acting, so a
/// following show sees their effect. Tap finds a button by path suffix and refuses hidden or
/// covered ones, using the same tests Show uses to list buttons. An exception in one command is
/// printed and reading continues until end of input or a quit request.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Defaults: saves go to ./data, no day count is given and the time server runs. Unknown
        // arguments are skipped.
        string data = "data";
        int days = 0;
        bool timeServer = true;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--days") days = int.Parse(args[++i]);
            else if (args[i] == "--no-time-server") timeServer = false;
        }
        // The data directory is created before its full path is handed to the engine, so even a
        // first run starts with an existing directory.
        Directory.CreateDirectory(data);
        string root = FindProjectRoot();
        Engine.SetPaths(Path.GetFullPath(data), Path.Combine(root, "StreamingAssets"), Path.GetFullPath(data));
        // WebTime's time request goes to the time-server stand-in on this machine, or to a closed port.
        Engine.HostMap["www.hko.gov.hk"] = timeServer ? "127.0.0.1:" + TimeServer.Start(days).Port : "127.0.0.1:9";

        // Scenes are registered before the first one is loaded, and one frame is stepped so that
        // scene has run once before any command is read.
        GameStart.Register();
        Engine.LoadFirstScene(GameStart.FirstScene);
        Engine.Step();

        string line;
        // QuitRequested is tested before each read, so once the game asks to quit, no further line
        // is consumed.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
            // A # starts a comment: "tap Bt_Start # begin" becomes "tap Bt_Start".
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // Only spaces separate words, and runs of spaces collapse, so "tap   Bt_Start" still
            // gives two words.
            string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // The echo uses the normalised words, which pairs each command with the output that
            // follows it.
            Console.WriteLine("> " + string.Join(" ", words));
            // A bad number or an unknown key name throws while parsing; the message is printed and
            // the next line is read.
            try {
                Run(words);
            }
            catch (Exception e) {
                Console.WriteLine("command failed: " + e.Message);
            }
        }
        // At end of input without a quit command, the game is still asked to quit so it shuts down
        // the same way; the guard avoids asking twice.
        if (!Engine.QuitRequested) Application.Quit();
        Console.WriteLine("game ended");
        return 0;
    }

    private static string FindProjectRoot()
    {
        // Walks up from the executable's directory to the first directory holding Game.sln. At the
        // file system root GetDirectoryName gives null, and the current directory is used instead.
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
        return dir ?? Directory.GetCurrentDirectory();
    }

    private static void Run(string[] words)
    {
        // Everything after the command word, rejoined with single spaces, so a path may contain
        // spaces.
        string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
        switch (words[0]) {
            // Invariant culture makes "0.5" parse the same on any machine locale.
            case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            // tap presses and releases, hold only presses, and release only releases; release
            // skips the pressability checks.
            case "tap": Tap(arg, true, true); break;
            case "hold": Tap(arg, true, false); break;
            case "release": Tap(arg, false, true); break;
            // These take coordinates from the second and third words, then step one frame so the
            // input is seen before the next command.
            case "press": Engine.Press(float.Parse(words[1]), float.Parse(words[2])); Engine.Step(); break;
            case "drag": Engine.Drag(float.Parse(words[1]), float.Parse(words[2])); Engine.Step(); break;
            case "lift": Engine.Lift(); Engine.Step(); break;
            // Key names are case-insensitive: "key escape" gives KeyCode.Escape.
            case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); break;
            case "show": Show(); break;
            case "prefs":
                foreach (KeyValuePair<string, string> p in PlayerPrefs.All()) Console.WriteLine("  " + p.Key + " = " + p.Value);
                break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    public static string PathOf(Transform t)
    {
        // A root object gives its own name; any other object gives its parent's path plus "/" and
        // its name, as in "A/B/C".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Finds the single tk2dUIItem whose path ends with the given path, then presses and/or
    /// releases it, stepping a frame after each.
    /// </summary>
    private static void Tap(string path, bool down, bool up)
    {
        List<tk2dUIItem> found = new List<tk2dUIItem>();
        foreach (GameObject go in Engine.AllObjects()) {
            tk2dUIItem item = go.GetComponent<tk2dUIItem>();
            // A slash is put in front of the full path so a match can only start at a name
            // boundary: "Stage0" matches ".../Stage/Stage0" or a root named Stage0, but not
            // "MyStage0".
            string full = "/" + PathOf(go.transform);
            if (item != null && (full.EndsWith("/" + path))) found.Add(item);
        }
        // Ambiguous matches are narrowed to pressable, visible items only if at least one
        // qualifies; otherwise every candidate stays so the error can list them.
        if (found.Count > 1) {
            List<tk2dUIItem> pressable = found.Where(i => i.WhyNotPressable() == null && !Hidden(i.transform)).ToList();
            if (pressable.Count >= 1) found = pressable;
        }
        if (found.Count == 0) { Console.WriteLine("cannot press " + path + ": not found"); return; }
        if (found.Count > 1) {
            // Each candidate's full path is listed so the command can be repeated with a longer
            // suffix.
            Console.WriteLine("cannot press " + path + ": say which of " + string.Join(", ", found.Select(i => PathOf(i.transform))));
            return;
        }
        tk2dUIItem button = found[0];
        if (down) {
            // Reasons are tried in order (hidden, then the item's own WhyNotPressable, then
            // covering colliders), and the first non-null one is reported.
            string why = Hidden(button.transform) ? "not on screen (scale 0)" : button.WhyNotPressable() ?? BlockedBy(button.transform);
            if (why != null) { Console.WriteLine("cannot press " + PathOf(button.transform) + ": " + why); return; }
            // The press gets its own frame, so a tap spans two frames.
            button.Press();
            Engine.Step();
        }
        if (up) {
            button.Release();
            Engine.Step();
        }
    }

    /// <summary>A touch goes to the nearest collider: one well in front of the button that covers it takes the touch.</summary>
    private static string BlockedBy(Transform button)
    {
        // The button's world position is tested against every other collider's world box.
        Vector3 p = button.position;
        foreach (GameObject go in Engine.AllObjects()) {
            BoxCollider box = go.GetComponent<BoxCollider>();
            // Disabled, inactive and button colliders are skipped, so only non-button colliders
            // can cover a button.
            if (box == null || !box.enabled || !go.activeInHierarchy || go.GetComponent<tk2dUIItem>() != null) continue;
            Vector3 c = go.transform.TransformPoint(box.center);
            // Half extents in world units; the Abs calls below allow for negative scale.
            Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
            // Covered when the box centre is more than 0.5 lower in z and the button lies inside
            // its x and y extent. For example, a 4-wide box centred at x 0, z -1 covers a button
            // at x 1.5, z 0.
            if (c.z < p.z - 0.5f && Math.Abs(p.x - c.x) <= Math.Abs(half.x) && Math.Abs(p.y - c.y) <= Math.Abs(half.y)) return "covered by " + PathOf(go.transform);
        }
        return null;
    }

    /// <summary>An object scaled to nothing is not on the screen (a panel before it pops in).</summary>
    private static bool Hidden(Transform t)
    {
        Vector3 s = t.lossyScale;
        // Only x and y are tested. lossyScale includes the parents' scale, so children of a
        // zero-scaled panel count as hidden too.
        return s.x == 0f || s.y == 0f;
    }

    private static void Show()
    {
        // " (paused)" marks a time scale of zero.
        Console.WriteLine("scene: " + Application.loadedLevelName + (Time.timeScale == 0f ? " (paused)" : ""));
        List<string> open = new List<string>(), buttons = new List<string>(), texts = new List<string>(), sprites = new List<string>(), music = new List<string>(), effects = new List<string>();
        List<string> spawned = new List<string>(), animations = new List<string>();
        foreach (GameObject go in Engine.AllObjects()) {
            if (!go.activeInHierarchy) continue;
            string path = PathOf(go.transform);
            // Inactive and zero-scaled objects are left out of every list.
            if (Hidden(go.transform)) continue;
            int depth = path.Split('/').Length;
            // Non-button objects with children at depth 2 to 4 are listed as open groups; depth
            // counts path names, so "A/B" is 2.
            if (depth >= 2 && depth <= 4 && go.transform.childCount > 0 && go.GetComponent<tk2dUIItem>() == null) open.Add(path);
            tk2dUIItem item = go.GetComponent<tk2dUIItem>();
            // Uses the same tests Tap applies before pressing, so the list matches what Tap would
            // accept.
            if (item != null && item.WhyNotPressable() == null && BlockedBy(go.transform) == null) buttons.Add(path);
            tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
            if (text != null && text.text != "") texts.Add(path + " = \"" + text.text + "\"");
            tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
            Renderer drawn = go.GetComponent<Renderer>();
            // A sprite whose renderer is disabled is not listed.
            if (drawn != null && !drawn.enabled) sprite = null;
            // The sprite name is preferred; a nameless sprite is shown by id as "#5", and one with
            // id 0 is not shown.
            if (sprite != null && sprite.spriteName != "") sprites.Add(path + " = " + sprite.spriteName);
            else if (sprite != null && sprite.spriteId != 0) sprites.Add(path + " = #" + sprite.spriteId);
            // Root objects whose name ends in "(Clone)" count as spawned.
            if (go.transform.parent == null && go.name.EndsWith("(Clone)")) spawned.Add(go.name);
            Animation animation = go.GetComponent<Animation>();
            if (animation != null) {
                foreach (AnimationState state in animation) {
                    if (state.enabled) animations.Add(path + " (" + state.name + ")");
                }
            }
            ParticleSystem effect = go.GetComponent<ParticleSystem>();
            if (effect != null && effect.isPlaying) effects.Add(path);
            AudioSource source = go.GetComponent<AudioSource>();
            // Only looping, playing sources with a clip count as music; the volume prints as "0.5"
            // or "1".
            if (source != null && source.loop && source.isPlaying && source.clip != null) {
                music.Add(source.clip.name + " volume " + source.volume.ToString("0.##"));
            }
        }
        Console.WriteLine("open: " + string.Join(", ", open));
        Console.WriteLine("buttons: " + string.Join(", ", buttons));
        foreach (string t in texts) Console.WriteLine("text " + t);
        foreach (string s in sprites) Console.WriteLine("sprite " + s);
        Console.WriteLine("spawned: " + string.Join(", ", spawned));
        Console.WriteLine("animations: " + string.Join(", ", animations));
        Console.WriteLine("effects: " + string.Join(", ", effects));
        Console.WriteLine("music: " + (music.Count == 0 ? "none" : string.Join(", ", music)));
    }
}
