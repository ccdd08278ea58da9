// Stand-in for the Unity engine (UnityEngine): built-in components and assets (audio, renderers, colliders, text, GUI).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public static TextAsset FromFile(string path) => new TextAsset(File.ReadAllText(path)) { name = Path.GetFileNameWithoutExtension(path) };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, isPlaying;
        public void Play() => isPlaying = true;
        /// <summary>
        /// This does nothing in this stub, unlike Unity, which plays the clip once on the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public int sortingLayerID, sortingOrder;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Only velocity moves the object here, with no gravity and no collisions, unlike Unity's
        /// Rigidbody2D.
        /// </summary>
        void FixedUpdate() => transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor = Color.black; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public bool wordWrap;
    }

    // Records the texts drawn in the current OnGUI pass (Host.GuiLabels); a button is "pressed" by Host.PressGuiButton.
    public static class GUI
    {
        public static bool Button(Rect position, string text) { Host.GuiLabels.Add(text); return Host.guiPress != null && Host.guiPress == text; }
        public static void Label(Rect position, string text) => Host.GuiLabels.Add(text);
    }
}
