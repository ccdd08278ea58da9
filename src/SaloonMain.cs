/*
 * Runs the character-selection saloon. On Awake it initializes GameCore, hands it the audio
 * sources, loads the localized labels and places the sliding carousel on the saved character. It
 * also reports fully upgraded characters as Google Play achievements. Buttons and arrow keys call
 * ShiftChar, which moves the carousel index and reloads thisChar after a short delay. Buy and the
 * upgrade methods act on thisChar and then redraw the info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using SA.Common.Models;
using SA.Common.Pattern;
public class SaloonMain : MonoBehaviour {

	public AudioSource ASource;
	public AudioSource AMusic; 
	public AudioSource AEffects;
	
	public ShopAndArtefats saloonShop;
	public AudioClip buy;
	public AudioClip notbuy;
	public GameObject animUp;
	public ActiveDeactive[] charDraws;
	public static int charSelect = 0;
	public Transform objectCircle;

	public Transform Experiance;
	public Character thisChar;
	private float exp = 0f;
	private float shiftChar = 0f;
	private float shiftCharTemp = 0f;
	public float shiftCharShift = 8.5f;
	public float shiftForce;
	public float shiftFriction;
	private Vector3 posCharCircle = Vector3.zero;
	private float expdel = 1.0f;
	private float expdel2 = 1.0f;
	public TextMesh[] textMesh;
    public string[] Achivmient;
	public string[] text;
	public Color[] colors;
	public GameObject[] objects;
	public UnityEngine.UI.Image frontBlack;
	private float alphaBlack=1f;
	private float alphaBlackTo=0f;
	[SerializeField]
	public LangSelect[] Lang;
	public TextAsset builds;
    public TextAsset rocks;
    public TextAsset[] spec;
    public int charSelNow = 0;
	public CharInfo charInfo;
	


	public int[] charIDSel=new int[5];
	
	/// <summary>
	/// alphaBlackTo becomes progress+0.1, so at 0.9 the overlay target reaches 1.0 (fully black).
	/// Only then does the handler unsubscribe and let the pending scene continue.
	/// </summary>
	void ProgressLoader(float progress,string sceneName){
		alphaBlackTo=progress+0.1f;
		
		if (progress==0.9f && alphaBlackTo>0.9f){
			SceneManager.instance.OnProgressLoad-=ProgressLoader;
			SceneManager.LoadAsyncContinue();
		}
	}
	
	public void GetWindowShop(int id){
		saloonShop.typeWin=(EnumBuild)id;
		saloonShop.gameObject.SetActive(true);
	}
	
	public void LoadLevel(string lvlname){
		SceneManager.LoadSceneAsync(lvlname, true);
	}
	
	public void TempSndOff(){
		GameCore.TempSoundOff=true;
	}
	
	void Awake(){
		SceneManager.instance.OnProgressLoad+=ProgressLoader;
		GameCore.Init(Lang,builds,spec,rocks);
        if (GameCore.initialized) {
		    GameCore.ASource = ASource;
		    GameCore.AMusic = AMusic;
		    GameCore.AEffects = AEffects;
        }
		GameCore.ZeroVolume();
		charSelect=GameCore.CharSelect;
		text[0]=GameCore.GetLangHash("Unlock");
		text[1]=GameCore.GetLangHash("Unlocked");
		text[2]=GameCore.GetLangHash("Upgrade");
		text[3]=GameCore.GetLangHash("Max");
		Load();
		Retext();
		UnlockChar();
		// Finds the carousel slot whose character ID matches the saved selection, so charIDSel
		// needs at least CharLeight entries.
		for(int i=0;i<GameCore.CharLeight;i++)
			if (charIDSel[i]==charSelect)
				charSelNow=i;
		
		// Both offsets start at the target, so the carousel opens in place instead of sliding
		// there.
		shiftCharTemp=-charSelNow*shiftCharShift;
		shiftChar=shiftCharTemp;
		
		int tempID = 0;
		
		// tempID is the position in the character list and picks the matching achievement ID.
		foreach (Character c in  GameCore.getCharacters()){
            if ((c.skillLVL >= 1f) && (Achivmient.Length > tempID) && (GooglePlayConnection.CheckState()))
            {
                GooglePlayManager.Instance.UnlockAchievementById(Achivmient[tempID]);
            }
			tempID++;
		}
	}
	
	void Load(){
		thisChar=GameCore.CharInfo(charSelect);
		exp=thisChar.scaleExp();
		expdel=thisChar.DB;
		expdel2=thisChar.DB2;
		// Only unlocked characters are stored as the saved selection; locked ones can be viewed
		// but not kept.
		if (thisChar.Unlocked) {
			GameCore.CharSelect=charSelect;
		}
		Retext();
	}
	
	public void UnlockChar(){
		for(int a=1;a<GameCore.CharLeight;a++){
			if (GameCore.CharInfo(a).Unlocked){
				charDraws[a].objects[2].active=false;
				charDraws[a].action();
			}
		}
	}
	
	public void UpgradeCharForGems() {
		if (!thisChar.Unlocked) {
			return;
		}
		thisChar.buySkill();
		// The level-up animation plays only if canBuySkillGems still returns true after the
		// purchase.
		if (thisChar.canBuySkillGems()) {
			animUp.SetActive(true);
		}
		if (thisChar.skillLVL >= 1f && Achivmient.Length > charSelect) {
			Debug.LogWarning(thisChar.idName + ":FullUpgrade");
            if (GooglePlayConnection.CheckState())
            {
			    GooglePlayManager.Instance.UnlockAchievementById(Achivmient[charSelect]);
            }
		}

		Retext();
	}

	public void UpgradeChar() {
		bool bLvlUpAnim = false;

		// Upgrade sets bLvlUpAnim through the ref parameter.
		thisChar.Upgrade(ref bLvlUpAnim);

		if (bLvlUpAnim) {
			animUp.SetActive(true);
		}
		Retext();
		if (thisChar.skillLVL >= thisChar.lvlMax && Achivmient.Length > charSelect) {
			Debug.LogWarning(thisChar.idName + ":FullUpgrade");
            if (GooglePlayConnection.CheckState())
            {
			    GooglePlayManager.Instance.UnlockAchievementById(Achivmient[charSelect]);
            }
		}
	}

	public void Buy() {
		if (thisChar.Buy()) {
			ASource.PlayOneShot(buy);
			GameCore.CharSelect=charSelect;
			charDraws[charSelect].action();
			Retext();
		} else {
			Window_Controller.Instance.OpenWindow("ShopGems");
		}

	}

	public void ShiftChar(int i){
		// Clamps to 0..CharLeight-1; for example, at slot 0 a step of -1 stays at 0.
		charSelNow=Mathf.Min(Mathf.Max(charSelNow+i,0),GameCore.CharLeight-1);
		charSelect=charIDSel[charSelNow];

		// Load runs 0.1 s later through Invoke, which finds it by its name string.
		Invoke("Load",0.1f);
	}

	void Retext() {
		charInfo.ReDraw();
   	}
	
	void FixedUpdate(){
		GameCore.Update();
		
		if (Experiance!=null){
			// exp moves a fifth of the way toward scaleExp()+0.01 each fixed step; from 0 toward
			// 0.51 it becomes 0.102.
			exp+=(thisChar.scaleExp()+0.01f-exp)/5;
			// DB and DB2 are reread once exp exceeds expdel by more than one expdel2.
			if ((exp-expdel)/expdel2>1f){
				expdel=thisChar.DB;
				expdel2=thisChar.DB2;
			}
		}
	}
	
	void Update () {
		// Alpha closes a fifth of its gap each frame (1, 0.8, 0.64…), and the overlay is hidden
		// below 0.1.
		alphaBlack+=(alphaBlackTo-alphaBlack)/5;

		frontBlack.gameObject.SetActive((alphaBlack>0.1f));
		frontBlack.color = new Color(0,0,0,alphaBlack);

	
		
		if (Input.GetKeyDown(KeyCode.Escape)){
			LoadLevel("Camp");
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)){
			ShiftChar(1);
		}
		
		if (Input.GetKeyDown(KeyCode.LeftArrow)){
			ShiftChar(-1);
		}
		
		// Two-stage easing toward -charSelNow*shiftCharShift; slot 2 with 8.5 gives -17.
		// shiftCharTemp is pulled by shiftForce percent and shiftChar follows by shiftFriction
		// percent, both scaled to a 60 fps step.
		shiftCharTemp+=(-charSelNow*shiftCharShift-shiftChar)*(shiftForce/100)*Time.deltaTime*60;
		shiftChar+=(shiftCharTemp-shiftChar)*(shiftFriction/100)*Time.deltaTime*60;
		
		
		posCharCircle.x = shiftCharTemp;
		
		objectCircle.position=posCharCircle;
	}
	
	void OnApplicationFocus(bool focusStatus) {
		GameCore.Init(Lang,builds,spec,rocks);
		// Regaining focus reloads saved state; losing it saves.
		if (focusStatus) {
			GameCore.Load();
		} else {
			GameCore.Save();
		}
	}
}
