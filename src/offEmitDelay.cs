using UnityEngine;

public class offEmitDelay : MonoBehaviour {
	public float delay = 1f;

	// Each call shows the object again and restarts the delay.
	public void Enabled() {
		gameObject.SetActive(true);
		CancelInvoke("Off");
		Invoke("Off", delay);
	}

	void Off() {
		gameObject.SetActive(false);
	}
}
