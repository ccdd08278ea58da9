/*
 * A popup window with two modes, chosen by typeWin, which OnEnable reads, so it must be set before
 * activation. Shop mode fills four gem-pack rows from localized text and PlayerPrefs prices, then
 * lets each saler adjust its row. Artefacts mode lists three artefacts with gem prices that turn
 * red when unaffordable. BuyArt spends gems or switches the window to shop mode.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopAndArtefats : WindowControl {
	public SaloonMain SM;
	private AudioSource ASrc;
	public AudioClip Aclip;
	public AudioClip Artclip;
	public TextMesh[] textMesh;
	public ActiveDeactive[] acrdeact;
	public GameObject[] saleOn;
	void Start () {
		// Reads GameCore.ASource, which SaloonMain sets in Awake.
		ASrc=GameCore.ASource;
	}


	void BuyShop(int id){

		// Button 0 buys Shop1, the first gem pack.
		GameCore.Buy(EnumBuy.Shop1 + id);
	}

	void ReText(){
		
		// Price text slots are crossed: 16 shows artefact 0, 15 shows artefact 1, and 17 shows
		// artefact 2.
		if (GameCore.GetGems()<GameCore.shopArtefact[0]){
			textMesh[16].color = Color.red;
		} else {
			textMesh[16].color = Color.white;
		}
		
		if (GameCore.GetGems()<GameCore.shopArtefact[1]){
			textMesh[15].color = Color.red;
		} else {
			textMesh[15].color = Color.white;
		}
		
		if (GameCore.GetGems()<GameCore.shopArtefact[2]){
			textMesh[17].color = Color.red;
		} else {
			textMesh[17].color = Color.white;
		}
	}



	void BuyArt(int id){
		// On success the steps are: play the sound, count the purchase, add artefact id+1, deduct
		// the price, and recolour the prices.
		if (GameCore.GetGems()>=GameCore.shopArtefact[id]){
			ASrc.PlayOneShot(Artclip);
			GameCore.all_buy_artefacts++;
			GameCore.AddArtefact(id+1);
			GameCore.AddGems(-GameCore.shopArtefact[id]);
			ReText();
		} else {
			// Too few gems switches to shop mode by calling OnEnable directly, since the object is
			// already active.
			typeWin=EnumBuild.Shop;
			OnEnable();
		}
	}
	
	void OnEnable () {
		
		backClose.objectives[0].obj=gameObject;
		
		string Cout="";
		
		switch (typeWin){
		case EnumBuild.Shop:
			acrdeact[0].action();
			Cout=GameCore.GetLangHash("ShopCout");
			
			textMesh[0].text=GameCore.GetLangHash("Shop");
			
			textMesh[1].text=string.Format( GameCore.GetLangHash("ShopBuy1"),GameCore.GetLangHash("Cost1"),Cout);
			// A price saved in PlayerPrefs wins; the localized text is only the fallback.
			textMesh[2].text=PlayerPrefs.GetString("ShopCost1", GameCore.GetLangHash("ShopCost1"));
			
			textMesh[3].text=string.Format(GameCore.GetLangHash("ShopBuy2"),GameCore.GetLangHash("Cost2"),Cout);
			textMesh[4].text=PlayerPrefs.GetString("ShopCost2", GameCore.GetLangHash("ShopCost2"));
			
			textMesh[5].text=string.Format(GameCore.GetLangHash("ShopBuy3"),GameCore.GetLangHash("Cost3"),Cout);
			textMesh[6].text=PlayerPrefs.GetString("ShopCost3", GameCore.GetLangHash("ShopCost3"));
			
			textMesh[7].text=string.Format(GameCore.GetLangHash("ShopBuy4"),GameCore.GetLangHash("Cost4"),Cout);
			textMesh[8].text=PlayerPrefs.GetString("ShopCost4", GameCore.GetLangHash("ShopCost4"));

			// Each saler gets the row's name, price and sale text along with its sale marker, all
			// by ref.
			GameCore.salers[0].ToTextMesh(ref textMesh[1],ref textMesh[2],ref textMesh[18],ref saleOn[0]);
			GameCore.salers[1].ToTextMesh(ref textMesh[3],ref textMesh[4],ref textMesh[19],ref saleOn[1]);
			GameCore.salers[2].ToTextMesh(ref textMesh[5],ref textMesh[6],ref textMesh[20],ref saleOn[2]);
			GameCore.salers[3].ToTextMesh(ref textMesh[7],ref textMesh[8],ref textMesh[21],ref saleOn[3]);
			
			break;
		case EnumBuild.Artefacts:
			acrdeact[1].action();
			textMesh [0].text=GameCore.GetLangHash("ArtShop");

			textMesh [9].text=GameCore.GetLangHash("ArtName1");
			textMesh [10].text=GameCore.GetLangHash("ArtInfo1");
			
			textMesh [11].text=GameCore.GetLangHash("ArtName2");
			textMesh [12].text=GameCore.GetLangHash("ArtInfo2");
			
			textMesh [13].text=GameCore.GetLangHash("ArtName3");
			textMesh [14].text=GameCore.GetLangHash("ArtInfo3");
			
			textMesh [15].text=GameCore.shopArtefact[1].ToString();
			textMesh [16].text=GameCore.shopArtefact[0].ToString();
			textMesh [17].text=GameCore.shopArtefact[2].ToString();
			ReText();
			break;
		}
	}
	
	public void Close() {

		ASrc.PlayOneShot(Aclip);
		// Also hides the backClose object when present.
		gameObject.SetActive(false);
		if (backClose!=null)
			backClose.gameObject.SetActive(false);
	}
	
	void Update () {
	
	}
}
