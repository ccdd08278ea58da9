// The example host: loads the Camp, then runs one typed command a line and echoes what it changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Help = @"load SCENE | run SECONDS | key Escape|Menu|Space|Left|Right | click NAME | touch NAME
send NAME METHOD [VALUE] | gui LABEL | focus off|on | show | quit | help";
    /// <summary>
    /// Maps the names accepted by the key command to key codes; any other name throws
    /// KeyNotFoundException, which Main prints as an error.
    /// </summary>
    static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode> {
        ["Escape"] = KeyCode.Escape, ["Menu"] = KeyCode.Menu, ["Space"] = KeyCode.Space,
        ["Left"] = KeyCode.LeftArrow, ["Right"] = KeyCode.RightArrow };

    public static void Main()
    {
        // Register must run first, because it loads the data assets and the scene builders that
        // LoadScene looks up.
        Scenes.Register();
        Host.LoadScene("Camp");
        // One frame runs before the first prompt, so the first command's earlier snapshot is taken
        // after that frame.
        Host.RunFrames(1);
        Console.WriteLine(Host.SceneName + " loaded; type help for the commands. Prefs: " + System.IO.Path.GetFullPath(PlayerPrefs.FilePath));
        string line;
        // The loop ends at end of input, on a quit request, or when Run returns false.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // The line splits into at most four parts, so a send value keeps its spaces: send Obj
            // Method hello world gives the value hello world.
            string[] a = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            // Blank lines and lines starting with # are skipped, so a script can carry comments.
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            Console.WriteLine("> " + string.Join(" ", a));
            var before = State();
            // An exception only prints its message; the changes are still echoed and the loop goes
            // on.
            try { if (!Run(a)) break; }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            var after = State();
            foreach (var k in after.Keys)
                if (!before.TryGetValue(k, out var v) || v != after[k]) Console.WriteLine("  " + k + ": " + v + " -> " + after[k]);
        }
        if (Host.QuitRequested) Console.WriteLine("Application.Quit: bye");
    }

    static GameObject Get(string name)
    {
        var go = Scenes.Find(name) ?? throw new Exception("no object named " + name);
        // Inactive objects are still returned, with a note, so commands can reach hidden windows.
        if (!go.activeInHierarchy) Console.WriteLine("  (" + name + " is inactive)");
        return go;
    }

    static bool Run(string[] a)
    {
        string arg = a.Length > 1 ? a[1] : "";
        switch (a[0])
        {
            case "load": Host.LoadScene(arg); break;
            // Parsed with the invariant culture, so 0.5 reads the same whatever the machine's
            // locale.
            case "run": Host.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            // After each command a fixed number of frames runs: ten after a key or click, two
            // after a touch or GUI press, one after send.
            case "key": Host.PressKey(Keys[arg]); Host.RunFrames(10); break;
            case "click": Host.Click(Get(arg)); Host.RunFrames(10); break;
            case "touch": Host.Touch(Host.ScreenPoint(Get(arg))); Host.RunFrames(2); break;
            case "send":
                if (a.Length < 3) throw new Exception("send NAME METHOD [VALUE]");
                // An integer value is sent as an int and anything else as a string: send
                // MainScript getWindow 3 passes 3, and send MainScript LoadLevel Cave passes Cave.
                if (a.Length > 3) Get(arg).SendMessage(a[2], int.TryParse(a[3], out int n) ? n : (object)a[3]);
                else Get(arg).SendMessage(a[2]);
                Host.RunFrames(1);
                break;
            case "gui":
                Host.PressGuiButton(arg);
                Host.RunFrames(2);
                Console.WriteLine("  gui: " + string.Join(" | ", Host.GuiLabels.TakeLast(12)));
                break;
            case "focus": Host.Focus(arg != "off"); break;
            case "show": Show(); break;
            case "quit":
                // The MainMenu saves nothing: the player just closes the app there.
                if (Host.SceneName == "MainMenu") { Application.Quit(); return false; }
                // As Escape twice in the Camp: the first QuitGame may only show the toast.
                if (Scenes.Find("MainScript") == null) Host.LoadScene("Camp");
                Scenes.Find("MainScript").SendMessage("QuitGame");
                Scenes.Find("MainScript").SendMessage("QuitGame");
                // One second of frames runs, and then false ends the loop whether or not a quit
                // was requested.
                Host.RunSeconds(1);
                return false;
            case "help": Console.WriteLine(Help); break;
            default: Console.WriteLine("unknown command: " + a[0] + "\n" + Help); break;
        }
        // A command that led the game to request a quit also ends the loop.
        return !Host.QuitRequested;
    }

    // What the echo compares: scene, money, levels, training, rocks, artefacts, hero and the open windows.
    static Dictionary<string, string> State()
    {
        var d = new Dictionary<string, string> {
            ["scene"] = Host.SceneName, ["coins"] = GameCore.GetCoins().ToString(), ["gems"] = GameCore.GetGems().ToString() };
        // Before GameCore is initialized, only scene, coins and gems are compared.
        if (!GameCore.initialized) return d;
        foreach (var b in GameCore.GetBuild()) d[b.name] = "level " + b.GetLVL() + (b.TimeIs.Done() ? "" : " (building)");
        d["training"] = GameCore.Trening.ToString();
        var cave = GamePlayScript.instance;
        // In the cave the open limit comes from GamePlayScript.instance.UE, elsewhere from
        // GameCore.rockOpen; the Unity null test treats a destroyed instance as absent.
        d["rock"] = GameCore.rockSel + " (open up to " + (cave ? cave.UE : GameCore.rockOpen) + ")";
        // Artefact counts for ids 1 to 3, joined with slashes, for example 0/2/1.
        d["artefacts"] = string.Join("/", Enumerable.Range(1, 3).Select(GameCore.GetArtCout));
        d["settings"] = $"sound {GameCore.sounds_on}, music {GameCore.music_on}, vibration {GameCore.vibro_on}";
        d["hero"] = SaloonMain.charSelect + " (selected " + GameCore.CharSelect + ")";
        // Lists the active objects that carry a WindowMain.
        d["open"] = string.Join(", ", Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<WindowMain>() != null).Select(o => o.name));
        return d;
    }

    static void Show()
    {
        foreach (var kv in State()) Console.WriteLine("  " + kv.Key + ": " + kv.Value);
        if (GameCore.initialized)
            foreach (var b in GameCore.GetBuild())
                Console.WriteLine($"  {b.name}: level {b.GetLVL()}, timer {b.TimeIs.timer:0.0} s, health {b.HPScale * 100:0}%");
        foreach (var go in Host.Objects)
        {
            if (!go.activeInHierarchy) continue;
            var tm = go.GetComponent<TextMesh>();
            var tp = go.GetComponent<TMPro.TMP_Text>();
            // TextMesh wins over TMP text, TMP text counts only while its component is enabled,
            // and empty texts are skipped.
            string t = tm != null ? tm.text : tp != null && tp.enabled ? tp.text : null;
            if (!string.IsNullOrEmpty(t)) Console.WriteLine("  [" + go.name + "] " + t.Replace("\n", " / "));
        }
        if (Host.GuiLabels.Count > 0) Console.WriteLine("  gui: " + string.Join(" | ", Host.GuiLabels.TakeLast(12)));
    }
}
