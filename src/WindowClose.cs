using UnityEngine;

public class WindowClose : MonoBehaviour {
	public GameObject Target;
	public bool Active;
	public bool onEnable;
	
	void OnEnable () {
		// With onEnable set, the target is switched as soon as this object is enabled, not just on
		// click.
		if (onEnable)
			Target.SetActive(Active);
	}
	
	void OnMouseDown () {
		Target.SetActive(Active);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
