using UnityEngine;

// The game's own loader: reports the progress of an async load and lets it finish on LoadAsyncContinue.
public class SceneManager : MonoBehaviour {
	static SceneManager inst;
	public static SceneManager instance {
		get {
			if (inst == null) {
				GameObject go = new GameObject("SceneManager");
				inst = go.AddComponent<SceneManager>();
				Object.DontDestroyOnLoad(go);
			}
			return inst;
		}
	}

	public delegate void ProgressLoad(float progress, string sceneName);
	public event ProgressLoad OnProgressLoad;
	AsyncOperation op;
	string sceneName;
	GameObject mark; // lives in the scene the load started from; gone once that scene is

	public static void LoadSceneAsync(string name, bool b) {
		SceneManager m = instance;
		if (m.op != null) return; // one load at a time
		m.op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
		if (m.op == null) return;
		m.op.allowSceneActivation = false;
		m.sceneName = name;
		m.mark = new GameObject("SceneLoad");
	}

	public static void LoadAsyncContinue() {
		SceneManager m = instance;
		if (m.op == null) return;
		m.op.allowSceneActivation = true;
		// Nothing more is reported, so the next scene's handlers do not hear this load.
		m.op = null;
	}

	void Update() {
		if (mark == null) op = null;
		if (op != null && OnProgressLoad != null) OnProgressLoad(op.progress, sceneName);
	}
}
