using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a static set of completed tutorial step IDs that outlives scenes. Tut_Event lets scene
/// events send a tutorial event.
/// </summary>
public class TutorialMemory : MonoBehaviour {
	
	public static Dictionary<string, bool> TutMemoryComplite;

	void Awake() {
		if (TutMemoryComplite==null){
			TutMemoryComplite=new Dictionary<string, bool>();
		}
	}

	public void Tut_Event(string str) {
		TutEvent.Send(str);
	}
}
