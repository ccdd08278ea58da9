/*
 * The base for building windows: Open activates the window and redraws it, and Close hides it.
 * ReDraw fills the texts from Window_Controller.Instance.buildNow, and Update calls it on every
 * frame the window is active.
 */
using UnityEngine;

public class WindowMain : MonoBehaviour {
	public string winName;
	public TextMesh[] texts;

	public virtual void Open() {
		gameObject.SetActive(true);
		ReDraw();
	}

	public void Close() {
		gameObject.SetActive(false);
	}

	// Building windows: 0 name, 1 level, 2 price or repair price, 3 time left and gems, 4.. specials.
	public virtual void ReDraw() {
		build b = Window_Controller.Instance != null ? Window_Controller.Instance.buildNow : null;
		if (b == null || texts == null) return;
		Set(0, GameCore.GetLangHash(b.name));
		Set(1, b.GetLVL().ToString());
		// Below 0.7 health the repair cost replaces the build cost.
		Set(2, N(b.HPScale < 0.7 ? b.RepairCost() : b.GetBuildCost()));
		float t = b.TimeIs.timer;
		// The time shows as a TimeSpan, so 75.2 seconds gives 00:01:16, followed by two spaces and
		// the BuyUpPrice.
		Set(3, t > 0 ? System.TimeSpan.FromSeconds(Mathf.Ceil(t)) + "  " + Window_Controller.BuyUpPrice(b) : "");
		for (int i = 0; b.buildSpecial != null && i < b.buildSpecial.Length; i++)
			Set(4 + i, b.GetSpecLvl(i) + "\n" + N(b.GetSpecCost(i)));
	}

	void Set(int i, string s) {
		if (i < texts.Length && texts[i] != null) texts[i].text = s;
	}

	static string N(long v) {
		return GameCore.getLongSmall((ulong)(v < 0 ? 0 : v));
	}

	void Update() {
		if (texts != null && texts.Length > 0) ReDraw();
	}
}
