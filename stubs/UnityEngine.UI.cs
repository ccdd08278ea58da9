// Stand-in for Unity's UI and event packages (UnityEngine.UI, UnityEngine.Events).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
    // A click (Host.Click) on an interactable, enabled button runs onClick.
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// Clicks come through OnMouseUpAsButton, which needs a collider; Unity's Button gets them
        /// from the EventSystem instead.
        /// </summary>
        void OnMouseUpAsButton() { if (interactable && enabled) onClick.Invoke(); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}
