/*
 * A gem-to-coin conversion window with a draggable slider. On opening, it derives the gems needed
 * for the pending coin cost. Dragging sets GemsLog in whole-gem steps and shows the coins it
 * yields. Convert performs the exchange and then any pending purchase.
 */
using UnityEngine;

public class Translate : WindowControl {
	bool slide=false;
	public Transform slideTrig;
	public int cout;
	void OnEnable() {
		
		buildText[0].text=GameCore.GetLangHash("TranQ");
		buildText[1].text=GameCore.GetLangHash("TranOut");
		
		if (gameObject!=null){
			backClose.objectives[0].obj=gameObject;
		}
		
		cout=GameCore.GetGems();
		Recalc(GameCore.TempCountForBuy);
		// A negative GemsLog clears the pending purchase and opens the shop.
		if (GameCore.GemsLog<0){
			GameCore.LastBuyNocComplite=EnumBuy.Null;
			GameCore.TempCountForBuy=0;
			GameCore.GetWindow(EnumBuild.Shop);
		}
		
		setSlidePos((float)GameCore.GemsLog/(float)cout);
	}

	void OnDisable(){
		GameCore.LastBuyNocComplite=EnumBuy.Null;
		GameCore.TempCountForBuy=0;
	}

	public float slideSize =0.7f;
		
	public void setSlidePos(float f){
		Vector3 pos=Vector3.zero;
		pos.z=transform.position.z;
		pos.y=0;
		// Maps 0..1 to local x from -2 to 2, so 0.5 gives 0.
		pos.x=f*4f-2f;
		slideTrig.localPosition=pos;
	}
	
	public void setSlidePosFromMouse(float f){
		// The clamp keeps the divisor at least 1.
		cout=Mathf.Clamp(GameCore.GetGems(),1,1000);
		// Snaps to whole gems: with cout 40, 0.33 becomes round(13.2)/40 = 0.325, which is 13
		// gems.
		f=Mathf.Clamp01(Mathf.Round(f*cout)/cout);
		setSlidePos(f);
		
		GameCore.GemsLog=Mathf.RoundToInt(f*cout);
		Recalc(GameCore.GemsLog);
	}
	
	void Recalc(long Coins){
		GameCore.GemsLog=GameCore.CoinToGems(Coins);
		
		// If more gems are needed than the player has, the shop opens instead.
		if (GameCore.GemsLog>cout){
			GameCore.GetWindow(EnumBuild.Shop);
			return;
		}
		
		Recalc(GameCore.GemsLog);
	}
	
	void Recalc(int gems){
		// Gems are limited to 1..1000 before converting to coins.
		GameCore.GemsLog=Mathf.Clamp(gems,1,1000);
		GameCore.TransLog=GameCore.GemsToCoin(GameCore.GemsLog);
		
		buildText[2].text=string.Format(txt[2],GameCore.GemsLog,GameCore.getLongSmall(GameCore.TransLog,1000000ul));
	}

	public void Convert(){
		EnumBuy next=GameCore.LastBuyNocComplite;
		// The && chain stops at the first failed purchase, so the pending purchase is tried only
		// after the conversion succeeds.
		if (GameCore.Buy(EnumBuy.Trans) && next!=EnumBuy.Null && GameCore.Buy(next) && GameCore.Trening && next==EnumBuy.Build && Window_Controller.Instance.buybefore==0)
			TutEvent.Send("BuildBuy_" + GameCore.activeBuild.name);
		if (Window_Controller.Instance!=null && Window_Controller.Instance.winNow==this)
			Window_Controller.Instance.CloseNowWindow();
		else Close(true);
	}

	void FixedUpdate () {

	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonUp(0)){
			slide=false;
		}
		
		
		Ray r1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(r1,out hit,100)){
			// A drag starts only on a press over an object whose name contains "sldTrg", and it
			// ends on release.
			if (Input.GetMouseButtonDown(0) && hit.transform.name.Contains("sldTrg") && !slide){
				slide=true;
			}
			
			if (slide){
				
				setSlidePosFromMouse(hit.point.x/2f*slideSize/GameCore.AspectCamY+0.5f);
			}
		}
	}
}
