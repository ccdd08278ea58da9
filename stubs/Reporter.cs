// Stand-in for the "Reporter" log viewer plug-in: keeps the lines logged since it woke and draws them with GUI.Label.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public bool show;
    readonly List<string> lines = new List<string>();

    void Awake() => Application.logMessageReceived += Add;
    void OnDestroy() => Application.logMessageReceived -= Add;
    void Add(string condition, string stackTrace, LogType type) { lock (lines) lines.Add(condition); }

    public void OnGUIDraw()
    {
        string[] a;
        lock (lines) a = lines.ToArray();
        for (int i = 0; i < a.Length; i++) GUI.Label(new Rect(5, 70 + i * 20, Screen.width - 10, 20), a[i]);
    }
}
