/*
 * Gives each xUnit test class a fresh game world. The constructor points PlayerPrefs at a unique
 * temp file, resets the host and the game's static fields, registers the scenes and starts
 * collecting log text, and Dispose undoes each of these and deletes the file. The helpers load
 * scenes, simulate clicks and key presses, and advance frames or seconds through Host. They also
 * read and write private fields by reflection. Parallel test runs are turned off for the whole
 * assembly because the engine, the prefs and the game state are all static and shared between
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A clean world per test: engine, prefs file and the game's statics.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "mmc-test-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameTest()
    {
        // A new path makes PlayerPrefs drop its cached dictionary and reload from this still
        // absent file, so no key from an earlier test survives.
        PlayerPrefs.FilePath = PrefsFile;
        Reboot();
        Scenes.Register();
        Application.logMessageReceived += OnLog;
    }

    /// <summary>
    /// Logs is locked both here and in Logged, so a message raised during a search cannot change
    /// the list mid-read.
    /// </summary>
    void OnLog(string c, string s, LogType t) { lock (Logs) Logs.Add(c); }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Host.Reset();
        File.Delete(PrefsFile);
        File.Delete("file.csv");
    }

    // As a new start of the app on the same prefs file.
    protected static void Reboot()
    {
        Host.Reset();
        GameCore.initialized = GameCore.Quit = GameCore.TimeTravel = GameCore.SaleTime = GameCore.TempSoundOff = false;
        GameCore.moneys = 0; GameCore.gems = 10; GameCore.Trening = true; GameCore.isconnectedretry = true;
        GameCore.sounds_on = GameCore.music_on = GameCore.vibro_on = true;
        GameCore.ResetStat();
        GameCore.artTime = GameCore.gemsTime = 1000; GameCore.maxCLKSpd = 1; GameCore.ProfCoins = 0;
        GameCore.LastBuyNocComplite = EnumBuy.Null; GameCore.TransLog = 0; GameCore.GemsLog = 0; GameCore.TempCountForBuy = 0;
        GameCore.activeBuild = GameCore.activeBuildParent = null; GameCore.achivStr = "";
        TutorialMemory.TutMemoryComplite = null; SaloonMain.charSelect = 0;
        // A fixed seed makes every random draw in a test repeat identically from run to run.
        UnityEngine.Random.InitState(7);
    }

    protected static void NoLesson()
    {
        PlayerPrefs.SetInt("SaveVersion", 1);
        PlayerPrefs.SetString("Setting_Trening", "False");
    }

    protected static void Camp(bool lesson = false)
    {
        if (!lesson) NoLesson();
        Load("Camp");
    }

    // The cave without the lesson; setup runs after Awake (GameCore.Init) and before Start.
    protected static GamePlayScript Cave(Action setup = null)
    {
        NoLesson();
        Host.LoadScene("Cave");
        setup?.Invoke();
        Host.RunFrames(2);
        return GamePlayScript.instance;
    }

    protected static void Load(string scene) { Host.LoadScene(scene); Host.RunFrames(3); }
    protected static GameObject Go(string name) => Scenes.Find(name) ?? throw new Exception("no object " + name);
    protected static void Click(string name, int frames = 3) { Host.Click(Go(name)); Host.RunFrames(frames); }
    protected static void Key(KeyCode k, int frames = 2) { Host.PressKey(k); Host.RunFrames(frames); }
    protected static void Run(float s) => Host.RunSeconds(s);
    protected static bool On(string name) => Go(name).activeInHierarchy;
    protected static build B(string name) => GameCore.GetBuild(name);
    protected static string Text(string name)
    {
        var g = Go(name);
        // Text is read from a TextMesh first and from a TMP_Text otherwise. If the object has
        // neither, this throws a NullReferenceException.
        return g.GetComponent<TextMesh>()?.text ?? g.GetComponent<TMPro.TMP_Text>().text;
    }
    protected static ulong Coins { get => GameCore.moneys; set => GameCore.moneys = value; }
    protected static int Gems { get => GameCore.gems; set => GameCore.gems = value; }

    const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// GetField with these flags finds only instance fields declared on the runtime type itself,
    /// not private fields of base classes. A wrong name makes GetField return null, which ends in a
    /// NullReferenceException.
    /// </summary>
    protected static T Priv<T>(object o, string field) => (T)o.GetType().GetField(field, NP).GetValue(o);
    protected static void SetPriv(object o, string field, object v) => o.GetType().GetField(field, NP).SetValue(o, v);
    protected bool Logged(string part) { lock (Logs) return Logs.Exists(l => l.Contains(part)); }
}
