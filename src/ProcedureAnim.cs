using UnityEngine;

public class ProcedureAnim : MonoBehaviour {
	public Transform FolowTo;
	public float speed = 10f;
	Vector3 start;

	void Awake() {
		start = transform.localPosition;
	}

	// Flies to FolowTo, then hides and goes back to the start.
	void Update() {
		if (FolowTo == null) return;
		Vector3 to = FolowTo.position;
		transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
		if (transform.position == to) {
			gameObject.SetActive(false);
			Reset();
		}
	}

	public void Reset() {
		transform.localPosition = start;
	}
}
