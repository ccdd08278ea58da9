using UnityEngine;

public class WindowControl : WindowMain {
	public TextMesh[] buildText;
	public string[] txt;
	public ButtonAction backClose;
	public Color[] color;
	public SpriteRenderer[] spriteRend;
	public EnumBuild typeWin;

	public void Close(bool withBack) {
		gameObject.SetActive(false);
		if (withBack && backClose != null) backClose.gameObject.SetActive(false);
	}

	public void SetWindow(EnumBuild eb) {
		typeWin = eb;
	}

	// OnEnable of the window draws the page for typeWin.
	public void LoadWindow() {
		if (backClose != null) backClose.gameObject.SetActive(true);
		gameObject.SetActive(true);
	}

	// Window_Controller opens the shop by the name of its gem page.
	public override void Open() {
		if (winName == "ShopGems") SetWindow(EnumBuild.Shop);
		base.Open();
	}

	// These windows have no building texts.
	public override void ReDraw() {
	}
}
