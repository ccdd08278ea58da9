// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string nm = "";
        internal bool dead;
        public virtual string name { get => nm; set => nm = value; }
        public static implicit operator bool(Object o) => !(o is null) && !o.dead;
        public static bool operator ==(Object a, Object b) { bool x = a, y = b; return !x || !y ? x == y : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal Object Copy() => (Object)MemberwiseClone();
        public static void Destroy(Object o) => Engine.Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            while (t != null && t.p != null) t = t.p;
            if (t != null) t.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
        public static Object FindObjectOfType(Type t)
        {
            foreach (var g in Engine.objects.ToArray())
                if (g.activeInHierarchy) foreach (var c in g.comps) if (t.IsInstanceOfType(c) && !c.dead) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, keep;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !dead && (transform.p == null || transform.p.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool v)
        {
            if (self == v) return;
            self = v;
            Engine.RefreshTree(this);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Unity adds the components named by [RequireComponent] and refuses a second
        /// [DisallowMultipleComponent]. This stub does neither and simply creates the requested
        /// type.
        /// </summary>
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            if (c is Transform n)
            {
                var o = transform;
                n.localPosition = o.localPosition; n.localRotation = o.localRotation; n.localScale = o.localScale;
                n.p = o.p; n.kids = o.kids;
                foreach (var k in n.kids) k.p = n;
                if (o.p != null) o.p.kids[o.p.kids.IndexOf(o)] = n;
                comps[0] = transform = n;
                return n;
            }
            comps.Add(c);
            Engine.Refresh(c);
            return c;
        }
        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type t)
        {
            foreach (var c in comps) if (t.IsInstanceOfType(c)) return c;
            return null;
        }
        /// <summary>
        /// The name is compared whole, so a name containing '/' only matches an object literally
        /// named that way, while Unity treats it as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        public void SendMessage(string method) => Engine.Message(this, method, false, null);
        public void SendMessage(string method, object value) => Engine.Message(this, method, true, value);
    }

    public class Component : Object
    {
        internal bool awoken, on, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled { get => en; set { if (en != value) { en = value; Engine.Refresh(this); } } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { mb = this, m = methodName, at = Engine.now + (double)(decimal)time });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this) && i.m == methodName);
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            var co = new Coroutine { mb = this, e = routine };
            if (Engine.Step(co)) Engine.cos.Add(co);
            return co;
        }
    }

    public class YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mb; internal IEnumerator e; internal object w; internal int frame; internal bool done;
    }

    // World position is the parent chain plus the local position (parent rotation and scale are not applied).
    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 position
        {
            get => p != null ? p.position + localPosition : localPosition;
            set => localPosition = p != null ? value - p.position : value;
        }
        public Quaternion rotation
        {
            get => p != null ? p.rotation * localRotation : localRotation;
            set => localRotation = p != null ? Quaternion.Euler(value.e - p.rotation.e) : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Transform parent { get => p; set => SetParent(value); }
        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 wp = position; Quaternion wr = rotation;
            p?.kids.Remove(this);
            p = parent;
            p?.kids.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            Engine.RefreshTree(gameObject);
        }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
