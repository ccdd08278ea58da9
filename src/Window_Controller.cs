/*
 * Singleton that registers each WindowMain by winName in Awake and keeps at most one window open,
 * fading a background image in while one is. It also handles building purchases: repair, buy,
 * special buy and timer speed-up. When coins are short but gems remain, it records the pending
 * build and purchase kind, then opens "ConvertGems". OpenWindow passes that build and the coin
 * shortfall to GameCore.
 */
using System.Collections.Generic;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

public class Window_Controller : MonoBehaviour {
public static Window_Controller Instance;
	public List<WindowMain> initsWindow = new List<WindowMain>( );
	public Image backgroundImage;
	public Color colorBack;
	public WindowMain winNow;
	public Sprite[] sprites;
Dictionary<string, WindowMain> Windowshash = new Dictionary<string, WindowMain>( );
	public build buildNow;
	public build buildForNextWindow;
	/// <summary>
	/// -1 marks a repair, 0 a plain build purchase, and id+1 a special purchase; OpenWindow casts
	/// values of 0 or more to EnumBuy.
	/// </summary>
	public	int buybefore;
	public float lerpcolor;
	public AudioClip clipBuy;

	public void CloseNowWindow() {
		if ( winNow != null )
			{
			winNow.Close();
			if ( GameCore.Trening && winNow.winName == "ShopInBuild" ) TutEvent.Send( "BuildBuy_Spec" );
			}
		winNow = null;
		}

	public void OpenWindow(string winName) {
		CloseNowWindow();
		if ( winName == "ConvertGems" && buildForNextWindow != null ) {
			// The exchange is told the coins still lacking and, once made, completes this purchase.
			GameCore.activeBuild = buildForNextWindow;
			GameCore.activeBuildParent = buildForNextWindow.ParentBuild;
			GameCore.LastBuyNocComplite = buybefore < 0 ? EnumBuy.Build : (EnumBuy)buybefore;
			// Example: with a repair cost of 500 and 320 coins, TempCountForBuy becomes 180.
			GameCore.TempCountForBuy = ( buybefore < 0 ? buildForNextWindow.RepairCost() : GameCore.GetBuy( GameCore.LastBuyNocComplite ) ) - (long)GameCore.GetCoins();
			// Cleared so a later OpenWindow call does not replay this pending purchase.
			buildForNextWindow = null;
			}
		if ( Windowshash.ContainsKey( winName ) ) {
			winNow = Windowshash[ winName ];
			winNow.Open();
			} else {
			// winNow stays null here because the previous window was already closed.
			Debug.LogWarning( "OPS:Windows not has init:" + winName );
			}
		}

	public void ReDrawNow() {
		// Requires an open window; winNow is null after CloseNowWindow.
		winNow.ReDraw();
		}

	private void Awake() {
		Instance = this;
		foreach ( WindowMain win in initsWindow ) {
			// Dictionary.Add throws on a duplicate winName, so each window name must be unique.
			Windowshash.Add( win.winName, win );
			}
		}


void Update() {
		// Moves a tenth of the remaining gap each frame: 0, 0.1, 0.19, 0.271 after a window opens.
		// The image becomes visible only once the value is above 0.1, and the fade speed depends
		// on frame rate.
		lerpcolor += ( ( winNow != null ? 1 : 0 ) - lerpcolor ) / 10;
		backgroundImage.gameObject.SetActive( lerpcolor > 0.1f );
		backgroundImage.color = Color.Lerp( new Color( 0, 0, 0, 0 ), colorBack, lerpcolor );
	}

	// The gem price grows by one for every 90 timer units: a timer of 200 costs 1 + 200/90
	// gems, truncated to 3.
	public static int BuyUpPrice(build b) {
		return (int)( 1 + b.TimeIs.timer / 90 );
	}

public void BuyUp() {
		int price = BuyUpPrice( buildNow );
		if ( GameCore.gems >= price ) {
			GameCore.AddGems( -price );
			// Gems buy out the whole remaining timer at once by setting it to zero.
			buildNow.TimeIs.timer = 0;
		} else OpenWindow( "ShopGems" );
	}

	public void BuildBuy() {
		// A building below 70% health is repaired instead of bought, and the method returns
		// without attempting a purchase.
		if ( buildNow.HPScale < 0.7 ) {
			if ( buildNow.CanRepair() ) {
				buildNow.Repair();
				GameCore.ASource.PlayOneShot( clipBuy );
				ReDrawNow();
			} else {
				//Не хватает денег, но есть гемсы!
				if ( GameCore.gems > 0 && !buildNow.GetCanBuy( 0 ) ) {
					buildForNextWindow = buildNow;
					buybefore = -1;
					OpenWindow( "ConvertGems" );
				} else
				if ( GameCore.gems <= 0 ) {
					//Магазин гемсов :)))
					OpenWindow( "ShopGems" );
				}
			}
			return;
		}
		// A child building cannot pass its parent's level, so the request is dropped when the
		// levels are equal.
		if ( buildNow.ParentBuild != null && buildNow.GetLVL() == buildNow.ParentBuild.GetLVL() ) return;
		if ( buildNow.Buy() ) {
			if ( GameCore.Trening ) TutEvent.Send( "BuildBuy_" + buildNow.name );
			GameCore.ASource.PlayOneShot( clipBuy );
			CloseNowWindow();
		} else {
			//Не хватает денег, но есть гемсы!
			if ( GameCore.gems > 0 && !buildNow.GetCanBuy( 0 ) ) {
				buildForNextWindow = buildNow;
				buybefore = 0;
				OpenWindow( "ConvertGems" );
			} else
			if ( GameCore.gems <= 0 ) {
				//Магазин гемсов :)))
				OpenWindow( "ShopGems" );
			}
		}
	}

public void BuySpec(int id) {
		if ( !buildNow.BuySpecial( id ) ) {
			// The id is shifted by one so that 0 and -1 stay free for plain purchases and repairs.
			buybefore = id+1;
			if ( GameCore.gems > 0 && !buildNow.GetCanBuyNext( (byte)buybefore ) ) {
				buildForNextWindow = buildNow;
				OpenWindow( "ConvertGems" );
			} else
			if ( GameCore.gems <= 0 ) {
				//Магазин гемсов :)))
				OpenWindow( "ShopGems" );
			}
		} else GameCore.ASource.PlayOneShot( clipBuy );
	}

	public void SetBuildNow(build builder) {
		buildNow = builder;
	}

	public build GetBuild() {
		return buildNow;
	}
}
