using UnityEngine;
using System;

/// <summary>
/// A tutorial step driven by TutEvent messages. triggerEventID starts the step and fires eventsOn.
/// triggerEventIDOff, while the step is active, fires eventsOff, records the step as done,
/// deactivates it and removes the listener 0.1 s later.
/// </summary>
public class TutorialObject : MonoBehaviour {
	public static TutorialObject tutNow;
	public string triggerEventID = String.Empty;
	public string triggerEventIDOff;
	public bool complited=false;
	public bool setSelfNow=false;
	public UnityEngine.Events.UnityEvent eventsOn;
	public UnityEngine.Events.UnityEvent eventsOff;

	void HandleEvent ( TutEvent e)  {
		if (e.message == triggerEventID && !complited && tutNow!=this){
			setSelfNow=true;
			eventsOn.Invoke();
		}
		
		if (e.message == triggerEventIDOff && !complited && setSelfNow){
			eventsOff.Invoke();
			// Dictionary.Add throws if triggerEventID is already recorded.
			TutorialMemory.TutMemoryComplite.Add(triggerEventID,true);
			complited = true;
			setSelfNow = false;
			gameObject.SetActive(false);
			Invoke("RemoveHandle",0.1f);
		}
		
	}
	
	void RemoveHandle() {
		EventManager.Instance.RemoveListener<TutEvent>(HandleEvent);
	}
	
	void Start () {
		
		// Needs TutMemoryComplite already created by TutorialMemory.Awake; completed steps hide
		// themselves at once.
		if (!TutorialMemory.TutMemoryComplite.ContainsKey(triggerEventID)){
			EventManager.Instance.AddListener<TutEvent>(HandleEvent);
		} else {
			gameObject.SetActive(false);
		}
	}
}
