/*
 * Fills the saloon's hero panel from GameCore.CharInfo for SaloonMain.charSelect. A locked hero
 * shows its coin and gem unlock prices; an unlocked one shows its level and, below the maximum,
 * the upgrade prices.
 */
using UnityEngine;

public class CharInfo : MonoBehaviour {
	public SaloonMain saloon;
	public TextMesh[] texts;

	// Shows the hero selected in the saloon: 0 name, 1 info, 2 prices, 3 button word.
	public void ReDraw() {
		Character c = GameCore.CharInfo(SaloonMain.charSelect);
		Set(0, c.Name);
		Set(1, c.Information);
		if (!c.Unlocked) {
			Set(2, N(c.cost) + " / " + N(c.costGems));
			Set(3, Word(0));
		} else {
			// The level line is word 1 followed by the skill level cut to an int and lvlMax, such
			// as 3/10.
			string lvl = Word(1) + " " + (int)c.skillThisLVL + "/" + c.lvlMax;
			Set(2, c.MaxLVL ? lvl : lvl + "\n" + N(c.Moneycost) + " / " + N(c.gemscost));
			Set(3, Word(c.MaxLVL ? 3 : 2));
		}
	}

	string Word(int i) {
		// A missing saloon, missing words or an index out of range give an empty string.
		return saloon != null && saloon.text != null && i < saloon.text.Length ? saloon.text[i] : "";
	}

	void Set(int i, string s) {
		if (texts != null && i < texts.Length && texts[i] != null) texts[i].text = s;
	}

	static string N(int v) {
		// Negative amounts show as 0.
		return GameCore.getLongSmall((ulong)Mathf.Max(v, 0));
	}
}
