/*
 * Runs a rock-mining scene: taps, the space key and a timed auto hit all go through Shot, which
 * subtracts armor, lowers HP and, on a break, rolls gem and artefact drops, grades stars by break
 * speed, pays coins and may unlock the next rock. Awake and Start pull settings, the character and
 * rocks from GameCore. Load copies one rock into a working RockInfo, and Calculate sets its star
 * timings. FixedUpdate ticks GameCore and shared cooldowns, shakes the rock, eases the HP bar and
 * schedules the crit target. Update handles fading, input and auto hits. An activated artefact
 * swaps in LoadWithArtParam values until ArtefactTimeWork runs out, then LoadDefParam restores
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;


public class GamePlayScript : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it holds whichever instance of this component woke last.
    /// </summary>
    public static GamePlayScript instance;

    public LessonCave Lesson;
    public Sprite[] MineSPR;
    public Image MainRend;

    public AudioSource ASource;
    public AudioSource AMusic;
    public AudioSource AEffects;

	public AudioClip[] hits;
    public AudioClip[] RockDestroy;
    public AudioClip[] ArtSnd;

    public GameObject[] CharObj;

    public GameObject DpsPoint;
    public Animation critAnim;
    public Transform critObj;
    /// <summary>
    /// Base position of the crit target, read from critObj in LoadDefParam and LoadWithArtParam;
    /// critRand scatters the target around it.
    /// </summary>
    Vector3 vcrit;
    public offEmitDelay rockCrack;
    public offEmitDelay dust;

    public string[] artName;
    public TextMesh artTextMesh;
    public GameObject artDrop;
    public GameObject gemsDrop;

	Ray ray;
	RaycastHit hit;

    Vector3 zero;
	/// <summary>
	/// Shake offset added to the rock's start position each fixed step; quake adds random-direction
	/// kicks and FixedUpdate flips, damps and caps it.
	/// </summary>
	Vector3 Q = new Vector3();
    /// <summary>
    /// Shake strength: grows by v.x on hits that get through armor, by v.y on blocked hits, and is
    /// scaled by v.z every fixed step.
    /// </summary>
    float qpow;
    public Vector3 v = new Vector3();
    /// <summary>
    /// World point of the last raycast hit on the rock; floating damage numbers spawn near it, so
    /// space-key and auto hits reuse the last tapped point.
    /// </summary>
    Vector2 pointHit = Vector2.zero;

	Transform rockT;

    public RectTransform HBar;

    public SpriteRenderer spr;
	public Sprite[] spriteID;
    public RockInfo[] AllRocks;
	/// <summary>
	/// rock is the working copy whose HP and cost change; rockArrow is the AllRocks entry it is
	/// copied from and the one whose stars are written back.
	/// </summary>
	RockInfo rock;
    RockInfo rockArrow;

    Artefact artefact;

    Character character;

    public GameObject[] Stars;
    /// <summary>
    /// Pool of floating damage texts; DPS reuses inactive entries before creating new ones.
    /// </summary>
    public List<GameObject> DpsPointObj = new List<GameObject>();

    //==Artefact=====================
    public SpriteRenderer ArtRendSpr;
    public Sprite[] SpriteArt;
    public ProcedureAnim PrcAnimArtSet;
    public GameObject[] Artefacts;
    public artefactControlEffect arteff;
    /// <summary>
    /// Filled from GameCore in Awake; index 0 is the default no-artefact entry, and indices 1 to 3
    /// are the usable artefacts whose cout is checked and decremented.
    /// </summary>
    Artefact[] arts;

    //== Text ====================
	public TextMeshProUGUI textname;
    public TextMeshProUGUI texthp;
    public TextMeshProUGUI textarmor;
    public TextMeshProUGUI textcost;

    public TextMeshProUGUI textDam;
    public TextMeshProUGUI textCrit;
    public TextMeshProUGUI textAuto;
    public Button BLeft;
    public Button BRight;
    public Color[] ColorTextArtefact;

    //== CritDamage ==================
    public float radius = 1f;

	public float critTimeDef = 5;
	public float critTimeHideDef = 1;

    /// <summary>
    /// Countdown to the next crit target; showine stops the target from being placed again until
    /// the countdown is rearmed.
    /// </summary>
    float critTime = 5;
    float critTimeHide = 1;
    bool showine = true;
    //================================
    int dam;
    float critdam;
    float autodam;
    /// <summary>
    /// autoclk is the period in seconds between auto hits; autoClkTimer counts down toward the next
    /// one.
    /// </summary>
    float autoclk;
    float autoClkTimer;
    /// <summary>
    /// Level of the "Mine" build; picks the mine sprite and shifts the coin scaling in Reload.
    /// </summary>
    int thisLVLMain;

    public float ClickerBestSpeed = 8f;

    /// <summary>
    /// Seconds since the last manual hit, clamped to 1 in Update; its smallest value is recorded as
    /// GameCore.maxCLKSpd.
    /// </summary>
    private float timerCLKSpd = 1f;

    bool first = true;

    /// <summary>
    /// Coin multiplier indexed by the star grade 0 to 3 from GetStars.
    /// </summary>
    float[] coinMulty = new float[]{0.5f,0.5f,0.75f,1f};
    float[] coinLVL = new float[]{0.1f,0.3f,0.5f,0.7f,1f};
    /// <summary>
    /// Rock index thresholds paired with coinLVL: the first threshold above rockSel chooses a
    /// multiplier in Reload.
    /// </summary>
    int[] coinLVLRock = new int[]{50,90,120,185,199};

    /// <summary>
    /// UE is the highest unlocked rock index; UC is the number of loaded rocks.
    /// </summary>
    public int UE, UC;

    public float ArtefactTime = 60;
    float ArtefactTimeD = 60;
    public float ArtefactTimeDef = 60;
    [HideInInspector]
    public float ArtefactTimeWork = 0;
    float ArtefactPercent;
    public float GemsTime = 60;
    float GemsTimeD = 60;
    public float GemsTimeDef = 60;
    float GemsPercent;

    float StarsTime = 1f;
    bool ArtefactOn = false;

    /// <summary>
    /// Width runs from 42 for an empty bar to 295 for a full one, eased in FixedUpdate.
    /// </summary>
    Vector2 hpBarSize = new Vector2(42f,33f);

    float alphaBlack = 1f;
    public Image frontBlack;
    float alphaBlackTo;

    bool AClickOn = false;

    float rockTimer = 0;
    bool plHit = false;

    /// <summary>
    /// Touch count from the previous frame; Update only handles touch indices at or above it, so a
    /// held finger does not shoot every frame.
    /// </summary>
    int inputTouchafter = 0;

    /// <summary>
    /// Breaks since the last drop; once a counter passes ceil(1/percent), the next eligible break
    /// forces a drop.
    /// </summary>
    int brokeForGems = 0;
    int brokeForArt = 0;

    /*====LOAD===============*/
    [SerializeField]
    public LangSelect[] Lang;
    public TextAsset builds;
    public TextAsset rocks;
    public TextAsset[] spec;
    /*=======================*/
    int lastArtId;
    int artRepeats;
    /// <summary>
    /// Moves the fade target with load progress; when the reported progress is exactly 0.9, the
    /// fade target becomes 1.0, the handler unsubscribes and tells SceneManager to finish the load.
    /// </summary>
    void ProgressLoader(float progress,string sceneName){
        alphaBlackTo = progress + 0.1f;
        if (progress == 0.9f && alphaBlackTo > 0.9f) {
            SceneManager.instance.OnProgressLoad -= ProgressLoader;
            SceneManager.LoadAsyncContinue();
        }
    }

    /// <summary>
    /// The loop leaves i equal to Count only when no pooled object is inactive; then a new one is
    /// instantiated at pos and added to the pool.
    /// </summary>
    void DPS(Vector2 pos,string text, Color col){
        int i = 0;
        GameObject g = null;
        for (i = 0; i < DpsPointObj.Count; i++) {
            if (DpsPointObj[i].activeSelf == false){
                g = DpsPointObj[i];
                break;
            }   
        }
        if (i == DpsPointObj.Count) {
            g = Instantiate(DpsPoint,pos, Quaternion.Euler(0f,0f,0f));
            DpsPointObj.Add(g);
        }

        // Drift is random: x between -1 and 1 and y between 1 and 3, so numbers float upward and
        // sideways.
        Vector2 vec = Vector2.zero;
        vec.x = Random.Range(-1f,1f);
        vec.y = Random.Range(1f,3f);

        g.GetComponent<DPSTimer>().ActiveSelfWith(pos,vec,text, col);
    }

	/// <summary>
	/// Angle is an integer from 0 to 359 degrees, converted to radians, and q is added to Q along
	/// it.
	/// </summary>
	void quake(float q){
        float Angl = Random.Range(0,360);
        Q[0] += q * Mathf.Cos((Angl * Mathf.PI)/180);
        Q[1] += q * Mathf.Sin((Angl * Mathf.PI)/180);
    }

    void Awake(){
        instance = this;
        // Hooked before GameCore.Init so the load fade follows progress; ProgressLoader removes
        // itself later.
        SceneManager.instance.OnProgressLoad += ProgressLoader;

        // GameCore must be initialised here, before any other GameCore reads in Awake and Start.
        GameCore.Init(Lang,builds,spec,rocks);

        if (GameCore.initialized)
        {
            GameCore.ASource = ASource;
            GameCore.AMusic = AMusic;
            GameCore.AEffects = AEffects;
        }
        GameCore.ZeroVolume();

        if (CharObj[GameCore.CharSelect] != null)
        {
            CharObj[GameCore.CharSelect].SetActive(true);
        }
        
        /*====LOAD===============*/
        arts = GameCore.GetArtefact();
        GetCharacter();
        // Training swaps in the lesson's rock list and sprites and shows the lesson object.
        if (GameCore.Trening)
        {
            AllRocks = GameCore.LoadRocks(Lesson.LessonRocks);
            spriteID = Lesson.spriteID;
            Lesson.gameObject.SetActive(true);
        }else{
            AllRocks = GameCore.GetRock();
        }
        thisLVLMain = GameCore.GetBuild("Mine").GetLVL();
        // The sprite index is the Mine level minus one, so the level must be from 1 to
        // MineSPR.Length.
        MainRend.sprite = MineSPR[thisLVLMain - 1];
        UC = AllRocks.Length;
    }

    public void LoadLevel(string lvlname){
        SceneManager.LoadSceneAsync(lvlname,true);
    }

    public void TempSndOff()
    {
        GameCore.TempSoundOff = true;
    }

    /// <summary>
    /// Sets parameters with no artefact active. Example: autoSpd 30 and a character autoclick of 1
    /// give autoclk = 60 / 30 = 2 seconds between auto hits.
    /// </summary>
    void LoadDefParam(){
        ArtefactPercent = GameCore.SluiceArtefact / 100f;
        GemsPercent = (GameCore.SluiceGems + character.gemschance) / 100f;
        critTimeDef = 15 - GameCore.critTime;

        ArtefactTimeD = ArtefactTimeDef * character.arttime;

        AClickOn = GameCore.autoClick;
        
        vcrit = critObj.transform.position;
        critdam = GameCore.critDam * character.critdam;

        dam = (int)(GameCore.damagePower * character.dam);
        autodam = GameCore.autoDam;
        // Without auto-click, auto damage is zero, so the auto text shows 0 even though the timer
        // is not running.
        if (!AClickOn){
            autodam = 0;
        }

        

        // Training overrides the crit timing and uses a fixed base multiplier of 3.
        if(GameCore.Trening){
            critTime = 1f;
            critTimeDef = 1.5f;
            critdam = 3f * character.critdam;
        }

        autoClkTimer = autoclk = (60.0f / (GameCore.autoSpd * character.autoclick)) ;
    }
    /// <summary>
    /// Recomputes values with the active artefact's multipliers; which extra rule applies is
    /// decided by reference identity against GameCore.GetArtefact(1) and (2).
    /// </summary>
    void LoadWithArtParam(){
        ArtefactPercent = GameCore.SluiceArtefact / 100f;
        GemsPercent = (GameCore.SluiceGems + character.gemschance) / 100f;
        vcrit = critObj.transform.position;
        critdam = GameCore.critDam * character.critdam * artefact.critdam;

        dam = (int)(GameCore.damagePower * artefact.dam * character.artdam);
        autodam = GameCore.autoDam * artefact.autodam;
        // When the base autoDam is exactly 0.25, the artefact's factor is applied to 0.50 instead.
        if (GameCore.autoDam == 0.25f){
            autodam = 0.50f * artefact.autodam;
        }
        
        if (ReferenceEquals(artefact, GameCore.GetArtefact(1)))
        {
            // Resets both the countdown and its default, so the shorter crit interval takes effect
            // at once.
            critTime = critTimeDef = 15f - artefact.crittime;
        }
        if (ReferenceEquals(artefact, GameCore.GetArtefact(2)))
        {
            // Artefact 2 turns on auto hits even without the auto-click upgrade and sets its own
            // period.
            AClickOn = true;
            autoClkTimer = autoclk = (60.0f / (artefact.autotime * character.autoclick));
        }
        if (ReferenceEquals(artefact, GameCore.GetArtefact(3)))
        {
        }
    }

    void Start () {
        // Needs character, which Awake loads, and critObj's position.
        LoadDefParam();
        
        UE = GameCore.rockOpen;
        // Created before Load, because Load and Reload copy into it.
        rock = new RockInfo();
    
        rockT = spr.transform;

        // Captured before any shake so FixedUpdate can position the rock as zero + Q.
        zero = rockT.position;

        artefact = GameCore.GetArtefact(0);

        Load(GameCore.rockSel);

        // Cleared only after the first Load, so the dust effect is skipped when the scene opens.
        first = false;
        critTime = critTimeDef;

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.gameObject.SetActive(true);
        }
    }

    void GetCharacter(){
        character = GameCore.CharInfo();
    }

    /// <summary>
    /// Loads a neighbouring rock by offset and tells the lesson about it with flag 1.
    /// </summary>
    public void LoadShift(int id){
        Load(GameCore.rockSel+ id);
        Lesson.RockListener(new RockData(GameCore.rockSel,UE,1));
    }

    /// <summary>
    /// Clamps id to the range 0 to UE, the highest unlocked rock; an id past the last rock becomes 0.
    /// </summary>
    public void Load(int id){
        // Example: with UE at 5, id 7 becomes 5 and id -1 becomes 0.
        id = Mathf.Max(Mathf.Min(id,UE),0);
        if (id >= AllRocks.Length){ id = 0; }

        rockArrow = AllRocks[id];
        rock.GetFrom(rockArrow);
        // Rocks with no sprite of their own fall back to the first sprite.
        if (id >= spriteID.Length){
            spr.sprite = spriteID[0];
        }else{
            spr.sprite = spriteID[id];
        }
        GameCore.rockSel = (byte)id;
        // Reload resets the working rock and the UI, then Calculate sets the star timings for it.
        Reload();
        Calculate();
    }

    public void Close(){
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.gameObject.SetActive(false);
        }

        // Outside training, the unlocked rock count is stored before leaving for the Camp scene.
        if (!GameCore.Trening)
        {
            GameCore.rockOpen = (byte)UE;
        }
        LoadLevel("Camp");
    }

    void Reload(){
        if (!first){
            dust.Enabled();
        }
        // Fresh copy from the list entry, so HP is full again after a break or a rock change.
        rock.GetFrom(rockArrow);

        // Example: rockSel 60 and Mine level 3 give i = 1, index min(1 + 2, 4) = 3, multiplier
        // 0.7, so a cost of 100 becomes 70. At rockSel 199 or above, the cost is not scaled.
        for (int i = 0; i < coinLVLRock.Length; i++) {
            
            if (GameCore.rockSel < coinLVLRock[i]){
                rock.cost = Mathf.CeilToInt(rock.cost*coinLVL[Mathf.Min(i + (5 - thisLVLMain),4)]);
                break;
            }
        }

        textname.text = rock.Name;
		texthp.text = GameCore.getLongSmall((ulong)rock.HP,1000000);
		textarmor.text = GameCore.getLongSmall((ulong)rock.armor,1000000);
		textcost.text = GameCore.getLongSmall((ulong)rock.cost,1000000);

        plHit = false;

        // Shows star i only when the rock's saved stars exceed i.
        for (int i = 0; i < 3; i++) {
            if (rockArrow.stars <= i){
                Stars[i].SetActive(false);
            }else{
                Stars[i].SetActive(true); 
            }
        }

        if (Lesson.gameObject.activeSelf)
        {
            Lesson.RockListener(new RockData(GameCore.rockSel, UE, 0));
        }
    }
	/// <summary>
	/// Called every fixed step, so text and the arrow buttons follow damage, HP and unlock changes.
	/// </summary>
	void ReText(){
        textname.text = rock.Name;
		texthp.text = GameCore.getLongSmall((ulong)rock.HP,1000000);
		textarmor.text = GameCore.getLongSmall((ulong)rock.armor,1000000);
		textcost.text = GameCore.getLongSmall((ulong)rock.cost,1000000);

		textDam.text = GameCore.getLongSmall((ulong)dam,1000000);
        textAuto.text = GameCore.getLongSmall((ulong)(dam * autodam),1000000);
        textCrit.text = GameCore.GetBuild("Smithy").GetSpecLvl(2) + "%";
        
        BLeft.interactable = GameCore.rockSel > 0;
        BRight.interactable = GameCore.rockSel < UE;
    }
    /// <summary>
    /// Estimates how many hits break the rock, using the armor-reduced damage, or 2.5 times the
    /// damage if plain damage cannot pass armor, or else HP itself. Example: HP 100, damage 30,
    /// armor 10 gives 5; StarsTime = 5 / 8 = 0.625 s.
    /// </summary>
    void Calculate(){
        int nusdam = (int)(dam * character.dam);

        float rocktime = 0;

        if (nusdam-rock.armor > 0){
            rocktime = rockArrow.HP/(nusdam-rock.armor);
        }else if(nusdam*2.50f-rock.armor > 0){
            rocktime = rockArrow.HP/(nusdam*2.50f-rock.armor);
        }else{
            rocktime = rockArrow.HP;
        }

        // At least 1, so StarsTime stays positive.
        rocktime = Mathf.Max(rocktime, 1);

		StarsTime = rocktime / ClickerBestSpeed;

        // Starts well past the one-star limit, so no stars are earned unless Shot resets the timer
        // on the first manual hit.
        rockTimer = rocktime*2;
    }

    /// <summary>
    /// Example with StarsTime 0.625: under 0.625 s gives 3 stars, under 1.25 s gives 2, under 2.5 s
    /// gives 1, otherwise 0.
    /// </summary>
    byte GetStars(){
        if(rockTimer < StarsTime){ return 3; }
        if(rockTimer < StarsTime*2){ return 2; }
        if(rockTimer < StarsTime*4){ return 1; }
        return 0;
    }

    //== Sound Play =============
    void sndPlayHit()
    {
        // Integer Random.Range excludes the upper bound, so dividing by 10 gives 0 to Length - 1
        // with equal odds; the modulo keeps the index in range.
        int rnd = Random.Range(0, 10 * hits.Length) / 10;
        ASource.PlayOneShot(hits[rnd % hits.Length]);
    }

    void sndPlayDestroy()
    {
        int rnd = Random.Range(0, 10 * RockDestroy.Length) / 10;
        ASource.PlayOneShot(RockDestroy[rnd % RockDestroy.Length]);
    }
    //====================================

    void critRand(){
        Vector3 temp = vcrit;
        Vector2 rand = Random.insideUnitCircle * radius;

        temp.x += rand.x;
        temp.y += rand.y;

        critObj.position = temp;
        critObj.gameObject.SetActive(true);
    }
    void Crit(){
        critAnim.Play();
        Shot((int)(dam*critdam),2);
        critObj.gameObject.SetActive(false);
        if (GameCore.vibro_on)
        {
            Handheld.Vibrate();
        }
    }
	void Shot(int dam,int Mode){ // Mode 0 - clkn Mode 1 - auto Mode 2 - crit
        // Стрельнуть 
		dam = dam - rock.armor;

		
		if(dam > 0){
            
            qpow += v.x;
            if (Mode == 2 && Lesson.gameObject.activeSelf){
                TutEvent.Send("DamPoint_end");
            }

            // Auto hits neither start the star timer nor count as clicks.
            if (Mode != 1)
            {
                // The first manual hit on a rock restarts the star timer and marks the rock as
                // player-hit.
                if (!plHit) {
                    rockTimer = 0;
                    plHit = true;
                    if (Lesson.gameObject.activeSelf && Lesson.firstHit)
                    {
                        TutEvent.Send("Next1_end");
                    }
                }
                GameCore.all_click++;
                if (timerCLKSpd > 0){
                    GameCore.maxCLKSpd = Mathf.Min(GameCore.maxCLKSpd,timerCLKSpd);
                }
                timerCLKSpd = 0;
            }
			rock.HP -= dam;
		}else{
            qpow += v.y;
        }
		
		if(rock.HP <= 0){ 
            sndPlayDestroy();
            if (Mode != 1)
            {
                // Gems are rolled only when the breaking hit is not an auto hit, and artefacts
                // only if the player hit this rock at some point.
                dropGems(GemsPercent);
            }
            if (plHit)
            {
                dropArtf(ArtefactPercent);
            }
            // Stars are saved only when they improve, and the difference is added to the total.
            if (rockArrow.stars < GetStars() && plHit){ 
                GameCore.all_stars += (GetStars() - rockArrow.stars);
                rockArrow.stars = GetStars();
            }
            if (Lesson.gameObject.activeSelf){
                if (Lesson.firstRock)
                {
                    TutEvent.Send("FirstRock");
                }
                if (Lesson.findArtefact){
                    TutEvent.Send("FirstArtefact");
                }
            }

            if(plHit){
                // Example: cost 70 with 2 stars gives ceil(70 × 0.75) = 53; a rock broken only by
                // auto hits pays a quarter of its cost.
                GameCore.AddCoins((long)Mathf.Ceil((rock.cost)*coinMulty[GetStars()]));
            }else{
                GameCore.AddCoins((long)Mathf.Ceil((rock.cost)*0.25f));
            }

            // Breaking the highest unlocked rock unlocks the next if one exists; with 3 or more
            // stars outside training the scene jumps to it, otherwise the same rock reloads.
            if (UE == GameCore.rockSel){
                if (UC-1 > UE){
                    UE++;
                    if (rockArrow.stars >= 3 && !GameCore.Trening){
                        Load(UE);
                    } else {
                        Reload();
                    }
                }else{
                    Reload();
                }
            }else{
                Reload();
            }
            GameCore.all_broke_rocks++;
		} else {
            Color col = Color.white;
            if (Mode == 0){col = Color.white;}
            if (Mode == 1){col = Color.yellow;}
            if (Mode == 2){col = Color.red;}
            // Clamped at zero because blocked hits leave dam negative; colour follows Mode.
            DPS(pointHit + (Random.insideUnitCircle / 2f),GameCore.getLongSmall((ulong)Mathf.Max(dam,0),1000),col);
            rockCrack.Enabled();
            quake(qpow);
        }
        
        sndPlayHit();

        texthp.text = GameCore.getLongSmall((ulong)rock.HP,1000000);
    }
    /// <summary>
    /// Rolls a gem drop; a drop still waits while GameCore.gemsTime is positive. Example: percent
    /// 0.1 forces a drop once the counter exceeds 10. At percent 0, 1/0 is infinity, so no drop is
    /// forced.
    /// </summary>
    bool dropGems(float percent){
        float rnd = Random.value;
        brokeForGems++;

        if (rnd < percent || brokeForGems > Mathf.Ceil(1/percent))
        {
            if (GameCore.gemsTime <= 0)
            {
                if (GameCore.vibro_on)
                {
                    Handheld.Vibrate();
                }
                GameCore.all_gems += (uint)rock.gemsDrop;
                gemsDrop.SetActive(true);
                GameCore.AddGems(rock.gemsDrop);
                GameCore.gemsTime = GemsTimeD;
                brokeForGems = 0;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same roll as dropGems, using GameCore.artTime as the cooldown, then chooses artefact 1, 2 or
    /// 3.
    /// </summary>
    bool dropArtf(float percent){
        brokeForArt++;
        if (Random.value < percent || brokeForArt > Mathf.Ceil(1/percent))
        {
            if (GameCore.artTime <= 0)
            {
                int rnd = Random.Range(1, 4);
                // Counts repeats of the same id; from the fourth roll in a row, the id is shifted
                // with 1 → 2, 2 → 3 and 3 → 1 until a different id comes up.
                if (lastArtId == rnd) {
                    if (++artRepeats > 2) { rnd = 1 + rnd % 3; }
                } else {
                    lastArtId = rnd; artRepeats = 0;
                }
                dropArtf(rnd);
                brokeForArt = 0;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// id is 1-based here and indexes Artefacts, SpriteArt and artName at id - 1; it also restarts
    /// the artefact cooldown.
    /// </summary>
    public void dropArtf(int id) {
        ASource.PlayOneShot(ArtSnd[0]);
        if (GameCore.vibro_on)
        {
            Handheld.Vibrate();
        }
        GameCore.all_artefacts++;
        PrcAnimArtSet.enabled = true;
        PrcAnimArtSet.FolowTo = Artefacts[id-1].transform;
        ArtRendSpr.sprite = SpriteArt[id-1];
        artTextMesh.text = GameCore.GetLangHash(artName[id - 1]);
        artDrop.SetActive(true);
        GameCore.AddArtefact(id);
        GameCore.artTime = ArtefactTimeD;
    }

    /// <summary>
    /// id is 0-based for sprites and names but offset by one for arts and GetArtefact. This runs
    /// only when no artefact is active and the count is above zero. artefact must be set before
    /// LoadWithArtParam reads it.
    /// </summary>
    public void artefactActive(int id) {
        if (ArtefactOn==false){ if (arts[id+1].cout>0) {
                ASource.PlayOneShot(ArtSnd[1]);
                PrcAnimArtSet.enabled = false;
                PrcAnimArtSet.Reset();
                ArtRendSpr.sprite = SpriteArt[id];
                artTextMesh.text = GameCore.GetLangHash(artName[id]);
                artDrop.SetActive(true);
                artefact = GameCore.GetArtefact(id+1); 
                ArtefactTimeWork = artefact.timeWork;
                arteff.live = ArtefactTimeWork;
                arteff.On();
                ArtefactOn = true;
                artefact.cout--;
                LoadWithArtParam();
                if (GameCore.vibro_on){
                    Handheld.Vibrate();
                }
                TutEvent.Send("Artefact" + id);
            }
        }
    }

    /// <summary>
    /// Shows each artefact slot only while its count is above zero, and hides each slot's first
    /// child.
    /// </summary>
    void checkArtefacts(){
        for (int i = 0; i < 3; i++) {
            Artefacts[i].transform.GetChild(0).gameObject.SetActive(false);
            if (arts[i+1].cout > 0){ Artefacts[i].SetActive(true); } else { Artefacts[i].SetActive(false); }
        }
    }

    void FixedUpdate()
    {
        GameCore.Update();

        // Multiplying by -0.8 flips and damps the offset each step, so the rock jitters and
        // settles; a magnitude above 6 is scaled down to 6.
        rockT.position = zero + Q;
        Q *= -0.8f;
        if(Q.magnitude > 6)
        Q /= Q.magnitude/6;
        qpow *= v.z;

        /* Работа от таймера */
        if (GameCore.artTime > 0){ GameCore.artTime -= UnityEngine.Time.fixedDeltaTime; }
        if (ArtefactTimeWork > 0){ ArtefactTimeWork -= UnityEngine.Time.fixedDeltaTime;
        }else if (ArtefactOn){
            artefact = GameCore.GetArtefact(0);
            LoadDefParam();
            ArtefactOn = false;
        }
        if (GameCore.gemsTime > 0){ GameCore.gemsTime -= UnityEngine.Time.fixedDeltaTime; }
        // Eases a quarter of the way to 42 + 253 × HP ratio each step; at half HP the target is
        // 168.5.
        hpBarSize.x += ((42f + 253f * ((float)rock.HP / (float)rockArrow.HP)) - hpBarSize.x)/4f;
        HBar.sizeDelta = hpBarSize;

        //тест крита
        if (critTime < 0 && showine){ showine = false; critRand(); critTimeHide = critTimeHideDef; }
        if (critTime < -((critTimeDef + 3) / 2) ) { showine = true; critTime = Random.Range(3f, critTimeDef); }
        critTime -= UnityEngine.Time.fixedDeltaTime;
        if (critTimeHide > 0) { critTimeHide -= UnityEngine.Time.fixedDeltaTime; } else { critObj.gameObject.SetActive(false); }

        ReText();
	}


    void Update () 
	{
        //Обработка фонарика подгрузки
        alphaBlack += (alphaBlackTo - alphaBlack) / 5f;
        frontBlack.gameObject.SetActive(alphaBlack > 0.1f);
        frontBlack.color = new Color(0, 0, 0, alphaBlack);

		//Обработка тача
        for (int i = inputTouchafter; i < Input.touchCount; i++) {
            // Touches past GameCore.MaxCLK are ignored.
            if (i < GameCore.MaxCLK) {
                ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
                if (Physics.Raycast(ray, out hit, 100.0F)) {
                    // Only raycasts that land on this object's own collider count as hits.
                    if (hit.transform == transform) {
                        pointHit = hit.point;
                        Shot(dam, 0);
                    }
                }
            }
		} inputTouchafter = Input.touchCount;

        if (plHit){ rockTimer += UnityEngine.Time.deltaTime; }

        if (AClickOn){ autoClkTimer -= UnityEngine.Time.deltaTime; }
        // Adding the period instead of resetting keeps the rhythm. Example: autoclk 2 with the
        // timer at -0.03 gives 1.97.
        if (autoClkTimer < 0){ autoClkTimer += autoclk; Shot((int)(dam * autodam),1); }

        if (Input.GetKeyDown(KeyCode.LeftArrow)){Load(GameCore.rockSel-1);}
        if (Input.GetKeyDown(KeyCode.RightArrow)){Load(GameCore.rockSel = (byte) (GameCore.rockSel+1));}
        if (Input.GetKeyDown(KeyCode.Space)){Shot(dam,0);}

        if (Input.GetKeyDown(KeyCode.Escape)){Close();}
        timerCLKSpd = Mathf.Clamp01(timerCLKSpd+ Time.deltaTime);
        GameCore.all_time_in_cave += UnityEngine.Time.deltaTime;
    }

    void OnApplicationFocus(bool focusStatus) {
        // Reinitialises before Load or Save. When focus is lost outside training, the unlocked
        // rock count is stored first.
        GameCore.Init(Lang, builds, spec, rocks);
        if (focusStatus)
        {
            GameCore.Load();
        }
        else {
            if (!GameCore.Trening)
            {
                GameCore.rockOpen = (byte)UE;
            }
            GameCore.Save();
        }
    }
}
