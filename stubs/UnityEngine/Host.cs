// Stand-in for the Unity engine (UnityEngine): the player loop, message dispatch, cloning and scenes, plus the Host hooks
// that the example host (play/) and the tests use in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Inv { public MonoBehaviour mb; public string m; public double at; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static List<Coroutine> cos = new List<Coroutine>();
        internal static bool hold;
        internal static double now;
        internal static int frame;
        static readonly Dictionary<(Type, string), (MethodInfo m, Type p)[]> cache = new Dictionary<(Type, string), (MethodInfo, Type)[]>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Message methods: the most derived class that declares the name wins, private ones included.
        static (MethodInfo m, Type p)[] Methods(Type t, string n)
        {
            if (cache.TryGetValue((t, n), out var r)) return r;
            var l = new List<(MethodInfo, Type)>();
            for (var x = t; l.Count == 0 && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
                foreach (var mi in x.GetMethods(All))
                {
                    var ps = mi.GetParameters();
                    if (mi.Name == n && ps.Length < 2 && !mi.IsGenericMethodDefinition) l.Add((mi, ps.Length == 1 ? ps[0].ParameterType : null));
                }
            return cache[(t, n)] = l.ToArray();
        }

        internal static bool Call(object o, string n, bool has = false, object a = null)
        {
            var ms = Methods(o.GetType(), n);
            if (ms.Length == 0) return false;
            (MethodInfo m, Type p) best = default; int bs = 0;
            foreach (var x in ms)
            {
                int s = x.p == null ? (has ? 1 : 3) : !has ? 1 : x.p.IsInstanceOfType(a) || a == null ? 3 : 2;
                if (s > bs) { bs = s; best = x; }
            }
            try
            {
                var args = best.p == null ? Array.Empty<object>() : new[] { has ? Conv(a, best.p) : null };
                if (best.m.Invoke(o, args) is IEnumerator e && o is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { LogEx(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
            return true;
        }

        static object Conv(object a, Type t)
        {
            if (a == null || t.IsInstanceOfType(a)) return a;
            if (t.IsEnum) return Enum.ToObject(t, a);
            return Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
        }

        internal static void LogEx(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        internal static void Message(GameObject g, string m, bool has, object a)
        {
            if (!g.activeInHierarchy) return;
            bool any = false;
            foreach (var c in g.comps.ToArray()) if (!c.dead) any |= Call(c, m, has, a);
            if (!any) Debug.LogError("SendMessage " + m + " has no receiver!");
        }

        // Awake the first time the object is active; OnEnable/OnDisable when "active and enabled" changes.
        internal static void Refresh(Component c)
        {
            if (hold || c.dead) return;
            if (!c.awoken && c.gameObject.activeInHierarchy) { c.awoken = true; Call(c, "Awake"); }
            bool live = !c.dead && c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.en);
            if (live != c.on) { c.on = live; Call(c, live ? "OnEnable" : "OnDisable"); }
        }

        internal static void RefreshTree(GameObject g)
        {
            if (hold) return;
            foreach (var c in g.comps.ToArray()) Refresh(c);
            foreach (var k in g.transform.kids.ToArray()) RefreshTree(k.gameObject);
        }

        /// <summary>
        /// Destruction takes effect at once here, with OnDisable and OnDestroy run inside the call.
        /// Unity's Object.Destroy waits until after the current Update loop.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o is GameObject g) Kill(g);
            else if (o is Transform t) Kill(t.gameObject);
            else if (o is Component c) KillComp(c);
            else if (!(o is null)) o.dead = true;
        }

        static void Kill(GameObject g)
        {
            if (g.dead) return;
            foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
            foreach (var c in g.comps.ToArray()) KillComp(c);
            g.dead = true;
            objects.Remove(g);
            g.transform.p?.kids.Remove(g.transform);
        }

        static void KillComp(Component c)
        {
            if (c.dead) return;
            if (c.on) { c.on = false; Call(c, "OnDisable"); }
            if (c.awoken) Call(c, "OnDestroy");
            c.dead = true;
            if (!(c is Transform)) c.gameObject.comps.Remove(c);
        }

        internal static bool Step(Coroutine co)
        {
            try { if (!co.e.MoveNext()) { co.done = true; return false; } }
            catch (Exception e) { co.done = true; LogEx(e); return false; }
            co.w = co.e.Current;
            co.frame = frame;
            return true;
        }

        static void Resume(bool fix)
        {
            foreach (var co in cos.ToArray())
            {
                if (!co.done && (co.mb.dead || !co.mb.gameObject.activeInHierarchy)) co.done = true;
                if (co.done) { cos.Remove(co); continue; }
                if (co.frame >= frame || (co.w is WaitForFixedUpdate) != fix) continue;
                if (!Step(co)) cos.Remove(co);
            }
        }

        internal static void Each(string m, bool start)
        {
            foreach (var g in objects.ToArray())
                foreach (var c in g.comps.ToArray())
                {
                    if (c.dead || !c.on) continue;
                    if (!c.started)
                    {
                        if (!start) continue;
                        c.started = true;
                        Call(c, "Start");
                        if (c.dead || !c.on) continue;
                    }
                    if (m != null) Call(c, m);
                }
        }

        internal static T Clone<T>(T orig, Vector3? pos, Quaternion? rot) where T : Object
        {
            var src = orig as GameObject ?? (orig as Component)?.gameObject;
            if (src == null) { var o = orig.Copy(); o.dead = false; o.name = orig.name + "(Clone)"; return (T)o; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool h = hold; hold = true;
            var g = Dup(src, null, map);
            g.name = src.name + "(Clone)";
            if (pos.HasValue) g.transform.position = pos.Value;
            if (rot.HasValue) g.transform.rotation = rot.Value;
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, c.GetType(), map, 0);
            hold = h;
            RefreshTree(g);
            return (T)map[orig];
        }

        static GameObject Dup(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, self = s.self };
            if (s.transform.GetType() != typeof(Transform)) g.AddComponent(s.transform.GetType());
            var t = g.transform;
            map[s] = g; map[s.transform] = t;
            t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
            if (s.transform is RectTransform rs) ((RectTransform)t).sizeDelta = rs.sizeDelta;
            if (parent != null) { t.p = parent; parent.kids.Add(t); }
            foreach (var c in s.comps)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.gameObject = g;
                    if (c is Behaviour b) ((Behaviour)n).en = b.en;
                    g.comps.Add(n);
                    map[c] = n;
                }
            foreach (var k in s.transform.kids) Dup(k.gameObject, t, map);
            return g;
        }

        // Copies what Unity would serialize: public or [SerializeField] fields of serializable types.
        static void CopyFields(object s, object d, Type t, Dictionary<object, object> map, int depth)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && Ser(f.FieldType))
                        f.SetValue(d, CopyValue(f.GetValue(s), f.FieldType, map, depth));
        }

        static bool Ser(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsValueType && t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract
            || t.IsArray && t.GetArrayRank() == 1 && Ser(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Ser(t.GetGenericArguments()[0]);

        static object CopyValue(object v, Type t, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || t.IsPrimitive || t.IsEnum) return v;
            if (v is Object) return map.TryGetValue(v, out var r) ? r : v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth), i);
                return n;
            }
            if (v is IList l && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in l) n.Add(CopyValue(x, t.GetGenericArguments()[0], map, depth));
                return n;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine" || depth > 7) return v;
            var d = t.IsValueType ? v : Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, d, v.GetType(), map, depth + 1);
            return d;
        }

        /// <summary>
        /// Each call is one frame of exactly fixedDeltaTime with a single FixedUpdate pass. In
        /// Unity, frame length varies and FixedUpdate may run zero or several times per frame.
        /// </summary>
        internal static void Frame()
        {
            frame++;
            now += (double)(decimal)Time.fixedDeltaTime;
            Each(null, true);
            Each("FixedUpdate", true);
            Resume(true);
            Host.ApplyInput();
            Each("Update", true);
            var due = invokes.FindAll(i => i.at <= now + 1e-6);
            due.Sort((x, y) => x.at.CompareTo(y.at));
            foreach (var i in due)
                if (invokes.Remove(i) && !i.mb.dead && !Call(i.mb, i.m))
                    Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.m + " couldn't be called.");
            Resume(false);
            Host.Gui();
            Input.Clear();
            Host.EndOfFrame();
        }

        internal static void KillAll(bool all)
        {
            foreach (var g in objects.ToArray())
                if (!g.dead && g.transform.p == null && (all || !g.keep)) Kill(g);
        }
    }

    public static class Host
    {
        class In { public HashSet<KeyCode> keys = new HashSet<KeyCode>(); public GameObject click; public Vector2? touch; public bool up; }
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<In> inq = new List<In>();
        static readonly Queue<string> guiq = new Queue<string>();
        static bool touchedLast;
        internal static string guiPress, pendingLevel;
        internal static AsyncOperation pendingOp;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static string SceneName { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static List<string> GuiLabels { get; } = new List<string>();
        public static IEnumerable<GameObject> Objects => Engine.objects.ToArray();

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene not registered: " + name);
            pendingLevel = null; pendingOp = null;
            Engine.KillAll(false);
            SceneName = name;
            Engine.hold = true;
            try { build(); }
            finally { Engine.hold = false; }
            foreach (var g in Engine.objects.ToArray()) foreach (var c in g.comps.ToArray()) Engine.Refresh(c);
        }

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        public static void RunFrames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Engine.Frame(); }
        public static void RunSeconds(float s) => RunFrames((int)Math.Round(s / Time.fixedDeltaTime));

        static int Slot(Func<In, int, bool> ok)
        {
            for (int i = 0; ; i++)
            {
                if (i == inq.Count) inq.Add(new In());
                if (ok(inq[i], i)) return i;
            }
        }
        public static void PressKey(KeyCode k) => inq[Slot((s, i) => !s.keys.Contains(k))].keys.Add(k);
        public static void Click(GameObject go)
        {
            int i = Slot((s, j) => s.click == null && !s.up);
            inq[i].click = go;
            if (i + 1 == inq.Count) inq.Add(new In());
            inq[i + 1].up = true;
        }
        // A touch is followed by a frame without touches, so each one counts as a new tap.
        public static void Touch(Vector2 screenPoint) => inq[Slot((s, i) => s.touch == null
            && (i == 0 ? !touchedLast : inq[i - 1].touch == null) && (i + 1 >= inq.Count || inq[i + 1].touch == null))].touch = screenPoint;
        public static Vector2 ScreenPoint(GameObject go) => Camera.ToScreen(Camera.main, go.transform.position);
        public static void PressGuiButton(string label) => guiq.Enqueue(label);
        public static void Focus(bool focus)
        {
            foreach (var g in Engine.objects.ToArray())
                foreach (var c in g.comps.ToArray()) if (c.on && !c.dead) Engine.Call(c, "OnApplicationFocus", true, focus);
        }

        public static void Reset()
        {
            Engine.KillAll(true);
            Engine.invokes.Clear(); Engine.cos.Clear();
            Engine.now = 0; Engine.frame = 0; Engine.hold = false;
            Time.fixedDeltaTime = 0.02f;
            inq.Clear(); guiq.Clear(); GuiLabels.Clear(); touchedLast = false;
            Input.Clear(); Input.mousePosition = Vector3.zero;
            guiPress = pendingLevel = null; pendingOp = null;
            QuitRequested = false;
            SceneName = "";
        }

        internal static void ApplyInput()
        {
            In s = null;
            if (inq.Count > 0) { s = inq[0]; inq.RemoveAt(0); }
            touchedLast = s?.touch != null;
            if (s == null) return;
            Input.keys = s.keys;
            Input.up = s.up;
            if (s.touch is Vector2 p) Input.t = new[] { new Touch { position = p } };
            var go = s.click;
            if (go is null) return;
            Input.down = true;
            Input.mousePosition = ScreenPoint(go);
            if (!go.activeInHierarchy) return;
            bool col = false, on = false;
            // Unlike Unity, a click reaches an object that has no collider at all. Only when the
            // object has colliders must one of them be enabled, and nothing checks what lies in
            // front of it. OnMouseDown and OnMouseUpAsButton then both fire in this same frame.
            foreach (var c in go.comps) if (c is Collider k) { col = true; on |= k.enabled; }
            if (col && !on) return;
            foreach (var c in go.comps.ToArray()) if (!c.dead) Engine.Call(c, "OnMouseDown");
            foreach (var c in go.comps.ToArray()) if (!c.dead) Engine.Call(c, "OnMouseUpAsButton");
        }

        internal static void Gui()
        {
            GuiLabels.Clear();
            guiPress = guiq.Count > 0 ? guiq.Dequeue() : null;
            // OnGUI runs once per frame here, unlike Unity, which calls it for each GUI event,
            // layout and repaint among them.
            Engine.Each("OnGUI", false);
            guiPress = null;
        }

        internal static void EndOfFrame()
        {
            if (pendingLevel != null) { var n = pendingLevel; LoadScene(n); return; }
            var op = pendingOp;
            if (op == null) return;
            // Progress climbs a fixed 0.25 per frame and stops at 0.9. An operation made during a
            // frame reads 0.25, 0.5, 0.75 and 0.9 after its first four frames, then loads at the
            // end of the fifth if allowSceneActivation is set. In Unity, the pace depends on the
            // scene being loaded.
            if (op.progress >= 0.9f && op.allowSceneActivation)
            {
                op.progress = 1f; op.isDone = true;
                LoadScene(op.scene);
            }
            else op.progress = Mathf.Min(0.9f, op.progress + 0.25f);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Host.HasScene(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return null; }
            return Host.pendingOp = new AsyncOperation { scene = sceneName };
        }
    }
}
