/*
 * Routes game events to listeners by the event's exact runtime type, so a listener for a base type
 * does not hear its subclasses. The single instance is made on first use, on an object kept across
 * scene loads. TriggerEvent delivers at once, while QueueEvent holds an event until the manager's
 * next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {
	static EventManager inst;
	public static EventManager Instance {
		get {
			if (inst == null) {
				GameObject go = new GameObject("EventManager");
				inst = go.AddComponent<EventManager>();
				Object.DontDestroyOnLoad(go);
			}
			return inst;
		}
	}

	public delegate void EventDelegate<T>(T e) where T : GameEvent;

	class Listener {
		public System.Delegate key;
		public System.Action<GameEvent> call;
	}
	Dictionary<System.Type, List<Listener>> listeners = new Dictionary<System.Type, List<Listener>>();
	Queue<GameEvent> queue = new Queue<GameEvent>();

	public void AddListener<T>(EventDelegate<T> d) where T : GameEvent {
		List<Listener> l;
		if (!listeners.TryGetValue(typeof(T), out l)) listeners[typeof(T)] = l = new List<Listener>();
		// A delegate already registered, by delegate equality, is not added twice; RemoveListener
		// matches the same way.
		if (l.Exists(x => x.key.Equals(d))) return;
		l.Add(new Listener { key = d, call = e => d((T)e) });
	}

	public void RemoveListener<T>(EventDelegate<T> d) where T : GameEvent {
		List<Listener> l;
		if (listeners.TryGetValue(typeof(T), out l)) l.RemoveAll(x => x.key.Equals(d));
	}

	// Delivers to a copy of the list, so handlers may add or remove listeners meanwhile; one removed
	// during the delivery is not called, and listeners on destroyed objects are dropped.
	public void TriggerEvent(GameEvent e) {
		List<Listener> l;
		if (e == null || !listeners.TryGetValue(e.GetType(), out l)) return;
		foreach (Listener x in l.ToArray()) {
			if (!l.Contains(x)) continue;
			if (x.key.Target is Object o && o == null) { l.Remove(x); continue; }
			x.call(e);
		}
	}

	public void QueueEvent(GameEvent e) {
		queue.Enqueue(e);
	}

	void Update() {
		// The count is read once, so events queued during delivery wait for the next frame.
		for (int n = queue.Count; n > 0; n--) TriggerEvent(queue.Dequeue());
	}
}
