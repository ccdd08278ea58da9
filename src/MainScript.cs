/*
 * Controls the camp scene. Awake hands the UI windows to GameCore, initialises it and either shows
 * the lesson in training or retries a native connection. FixedUpdate ticks GameCore and shows the
 * sale offer with its countdown. Update eases the black load overlay and routes the Escape and
 * Menu keys. The load fade follows the same progress hook as the mine scene. Losing focus saves;
 * regaining it reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class MainScript : MonoBehaviour {
    public AudioSource ASource;
    public AudioSource AMusic;
    public AudioSource AEffects;
    public TextMesh[] textGUI;

    public WindowControl[] Window;
    public GameObject Lession_obj;
    public GameObject SaleShop;
    
    //Behaver Background
    public Image frontBlack;
    public float alphaBlackTo;
    public float alphaBlack = 1;

    /*====LOAD===============*/
    [SerializeField]
    public LangSelect[] Lang;
    public TextAsset builds;
    public TextAsset rocks;
    public TextAsset[] spec;

    /// <summary>
    /// Time of the last Escape press; it starts at the minimum so the first press always shows the
    /// exit hint.
    /// </summary>
    public DateTime DT = DateTime.MinValue;

    public void getWindow(int id){
        GameCore.GetWindow((EnumBuild)id);
    }

    // Use this for initialization
    void Awake(){
        SceneManager.instance.OnProgressLoad += ProgressLoader;

        // Assigned before Init.
        GameCore.windowed = Window;
        GameCore.Init(Lang, builds, spec, rocks);

        if (GameCore.initialized)
        {
            GameCore.ASource = ASource;
            GameCore.AMusic = AMusic;
            GameCore.AEffects = AEffects;
        }
        GameCore.ZeroVolume();

        if (GameCore.Trening)
        {
            Lession_obj.SetActive(true);
        }
        else if (GameCore.isconnectedretry){
            // The retry flag is cleared after one attempt.
            NativesPluginControl.InitConnect();
            GameCore.isconnectedretry = false;
        }
    }

    public void OpenURL(){
        GameCore.OpenURL();
    }

    void ProgressLoader(float progress, string sceneName)
    {
        alphaBlackTo = progress + 0.1f;
        if (progress == 0.9f && alphaBlackTo > 0.9f) {
            SceneManager.instance.OnProgressLoad -= ProgressLoader;
            SceneManager.LoadAsyncContinue();
        }
    }

	public void LoadLevel(string lvlname){
		SceneManager.LoadSceneAsync(lvlname,true);
	}

    public void TempSndOff()
    {
        GameCore.TempSoundOff = true;
    }

    public void TreningEnd()
    {
        GameCore.Trening = false;
    }

	void FixedUpdate(){
        GameCore.Update();

        if (SaleShop != null)
        {
            // Checked because the sale object may be unassigned.
            SaleShop.SetActive(GameCore.SaleTime);
        }

        if (GameCore.SaleTime){
            textGUI[2].text = GameCore.TimeLeftSale();
        }
    }

    void Update()
    {
        //Обработка фонарика подгрузки
        alphaBlack += (alphaBlackTo - alphaBlack) / 5f;
        frontBlack.gameObject.SetActive(alphaBlack > 0.1f);
        frontBlack.color = new Color(0, 0, 0, alphaBlack);
        //---
        if (Input.GetKeyDown(KeyCode.Escape)){ QuitGame(); }
        if (Input.GetKeyDown(KeyCode.Menu)){ GameCore.GetWindow(EnumBuild.Menu); }
    }
    //Защита от двойного закрытия(если нажали кнопку выхода
    public void QuitGame()
    {
        if (GameCore.Quit) { return; }
        // Needs two presses within 3.5 s: the first only records the time and shows a toast. The
        // second darkens the screen, mutes sound, saves and sets Quit so later presses return
        // early.
        if ((DateTime.Now - DT).TotalSeconds > 3.5f){ DT = DateTime.Now;
            AndroidToast.ShowToastNotification(GameCore.GetLangHash("Exit"), 1);
            return;
        }
        alphaBlackTo = 1;
        TempSndOff();
        GameCore.Save();
        GameCore.Quit = true;
        // Invoke finds Quit by name after 0.5 s, so renaming the method would stop the delayed
        // exit.
        Invoke("Quit", 0.5f);
    }

    public void Quit()
    {
        Application.Quit();
    }

    void OnApplicationFocus(bool focusStatus)
    {
        GameCore.Init(Lang, builds, spec, rocks);
        if (focusStatus)
        {
            GameCore.Load();
        }else{
            GameCore.Save();
        }
    }
}
