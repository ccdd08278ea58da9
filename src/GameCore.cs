using System;
using System.IO;
using UnityEngine;
using ClientService;
using System.Collections.Generic;

public static class GameCore
{
    public static float artTime = 90f;
    public static float gemsTime = 60f;
    public static float maxCLKSpd = 1f;
    public static int MaxCLK = 3;
    public static DateTime dataLast;
    public static DateTime timerADS = DateTime.Now;

    public static LangSelect[] LangS;

    private static AudioSource AS, AM, AE;
#region Audio Set Get
    public static AudioSource ASource
    {
        get { return AS; }
        set
        {
            AS = value;
            if (AS != null)
                sndVM = AS.volume;
        }
    }
    public static AudioSource AMusic
    {
        get { return AM; }
        set
        {
            AM = value;
            if (AM != null)
                mscVM = AM.volume;
        }
    }
    public static AudioSource AEffects
    {
        get { return AE; }
        set
        {
            AE = value;
            if (AE != null)
                effVM = AE.volume;
        }
    }
#endregion
    //                       days:hour:minut     
    public static DateTime SaleEndDate;
    //rock
    private static RockInfo[] bdRock;
    //langLoc
    public static Dictionary<string, string> langKey;
    //characters
    private static Character[] bdchar = new Character[5];
    //build
    public static build[] buildes = new build[4];
    //artefcts
    private static Artefact[] artefact = new Artefact[4];
    public static CostBuy[] salers = new CostBuy[4];
    private static int[] coinPerGem = new int[] { 1000, 1000, 20000, 140000, 490000, 1470000 };
    public static int[] shopArtefact = new int[] { 40, 30,50 };
    public static int gemstotime = 120;
#region Save Varible
    private static int SaveVersion = 1;
    public static string savedata = string.Empty;
#region Audio Varibale
    private static float sndV, mscV,
                         sndVT, mscVT;
    private static float sndVM, effVM, mscVM;
#endregion
    public static bool TimeTravel;
    public static string achivStr = string.Empty;
#endregion
#region Save Varible
    public static bool sounds_on = true;
    public static bool music_on = true;
    public static bool vibro_on = true;
    private static int charSelect = 0;
    public static bool Trening = true;
    public static bool SaleTime = false;
#endregion
#region State Save
    public static ulong moneys = 0;
    public static int gems = 10;

    public static int rockCout = 0;

    public static ulong all_money = 0;
    public static uint all_gems = 0;
    public static ulong all_click = 0;
    public static ulong all_broke_rocks = 0;
    public static int all_stars = 0;
    public static ulong all_time_in_game = 0;
    public static double all_time_in_cave = 0;
    public static uint all_artefacts = 0;
    public static uint all_buy_gems = 0;
    public static uint all_buy_artefacts = 0;
#endregion
    public static float ProfCoins = 0f; 
    private static float AspectCam;
    public static float AspectCamY,AspectCamX;
    public static WindowControl[] windowed;
    public static string URL = "https://play.google.com/store/apps/details?id=com.example.MoneyMine";
    public static string URLSTD = "https://play.google.com/store/apps/details?id=com.example.MasterofMonsters";


#region CharacterAPI
    public static Character[] getCharacters() { return bdchar; }
    public static string TimeLeftSale()
    {
        var dif = SaleEndDate - DateTime.Now;
        if (dif.TotalMinutes < 0) SaleTime = false;
        return string.Format("{0:00}:{1:00}:{2:00}", dif.Days, dif.Hours, dif.Minutes);
    }
    public static bool anticheatCLK()
    {
        if ((all_time_in_cave/ maxCLKSpd) * MaxCLK  < all_click) return true;
        return false;
    }
#endregion


#region ReadableAPI
    #region number content
    public static string GetCoutLong(string s)
    {
        int k = (s.Length - 1) / 3;
        if (k > 1)
        {
            s = s.Remove((k - 1) * 3);
        }
        return s;
    }
    static string[] NumbersLongLongData = new string[9] {
            string.Empty,
            "K",
            "M",
            "B",
            "T",
            "q",
            "Q",
            "s",
            "S" 
        };
    public static string getLongSmall(ulong C, ulong D = 1000000)
    {
        string s = C.ToString();
        ushort k = (ushort)((s.Length - 1) / 3);
        if (k > 0)
        {
            s = s.Remove(s.Length - (k * 3 - 2)) + NumbersLongLongData[k];
            return s.Insert(s.Length - 3, ".");
        }
        return s;

    }
#endregion
    public static void ResetStat()
    {
        all_money = 0;
        all_gems = 0;
        all_click = 0;
        all_broke_rocks = 0;
        all_stars = 0;
        all_time_in_game = 0;
        all_time_in_cave = 0;
        all_artefacts = 0;
        all_buy_gems = 0;
        all_buy_artefacts = 0;

        rockSel = 0;
        rockOpen = 0;
        charSelect = 0;
    }
    public static void ResetArt()
    {
        foreach (var item in artefact)
            item.cout = 0;
    }
    public static void OpenURL()
    {
        Application.OpenURL(URL);
    }
    public static void OpenURLSTD()
    {
        Application.OpenURL(URLSTD);
    }


#endregion
#region Param Getter
    public static bool autoClick { get { return GetBuild("Mill").GetSpecLvl(0).Contains("On"); } }
    public static float autoSpd { get { return float.Parse(GetBuild("Mill").GetSpecLvl(2)); } }
    public static float autoDam { get { return float.Parse(GetBuild("Mill").GetSpecLvl(1)) / 100; } }

    public static float critDam { get { return float.Parse(GetBuild("Smithy").GetSpecLvl(1)); } }
    public static float critTime { get { return float.Parse(GetBuild("Smithy").GetSpecLvl(2)); } }
    public static int damagePower { get { return int.Parse(GetBuild("Smithy").GetSpecLvl(0)); } }

    public static int SluiceProfCoins { get { return (int)(int.Parse(GetBuild("Sluice").GetSpecLvl(1)) * CharInfo().automoney); } }
    public static float SluiceGems { get { return float.Parse(GetBuild("Sluice").GetSpecLvl(0)); } }
    public static float SluiceArtefact { get { return float.Parse(GetBuild("Sluice").GetSpecLvl(2)); } }
    public static int CharLeight { get { return bdchar.Length; } }
    public static int CharSelect
    {
        get { return charSelect; }
        set
        {
            charSelect = value;
            charSelect = Mathf.Clamp(charSelect, 0, bdchar.Length - 1);
        }
    }
#endregion
    #region Windowed Command
    public static void CloseAllWindows()
    {
        foreach (var item in windowed)
        {
            item.Close(true);
        }
    }
    public static void GetWindow(EnumBuild EB)
    {
        foreach (var item in windowed)
        {
            item.Close(false);
        }

        if (EB == EnumBuild.MessageBuyBuild || EB == EnumBuild.MessageUpBuild)
        {
            Window_Controller.Instance.OpenWindow("ShopBuild");
        }
        if (EB == EnumBuild.Translated)
        {
            if (GetGems() == 0)
            {
                EB = EnumBuild.Shop;
                windowed[0].SetWindow(EB);
                windowed[0].LoadWindow();
            }else
            {
                windowed[1].SetWindow(EB);
                windowed[1].LoadWindow();
            }
        }
        if (EB == EnumBuild.Shop || EB == EnumBuild.Artefacts || EB == EnumBuild.Mine || EB == EnumBuild.Skill)
        {
            windowed[0].SetWindow(EB);
            windowed[0].LoadWindow();
        }
        if (EB == EnumBuild.Menu)
        {
            windowed[3].SetWindow(EB);
            windowed[3].LoadWindow();
        }
        if (EB == EnumBuild.Statistic)
        {
            windowed[4].SetWindow(EB);
            windowed[4].LoadWindow();
        }
    }
    #endregion

    public static string GetLangHash(string key)
    {
        if (langKey.ContainsKey(key)) return langKey[key];
        Debug.LogWarning(key);
        return "NULL";
    }

    private static float defCamSize = 5.7f;
    private static float Aspect = 0.5631205f;
    public static void ReSize(Camera cam)
    {
        AspectCam = cam.aspect;
        AspectCamY = Aspect / AspectCam;
        AspectCamX = AspectCam / Aspect;
        cam.orthographicSize = defCamSize * AspectCamY;
        
        screensizeX.y = Screen.height / 800f;
        screensizeX.x = screensizeX.y * 1.777f;

        screensizeY.x = Screen.width / 450f;
        screensizeY.y = screensizeY.x * 1.777f;
    }

    private static Vector2 screensizeX = Vector2.zero;
    private static Vector2 screensizeY = Vector2.zero;
    public static Vector2 SizeX { get { return screensizeX; } }
    public static Vector2 SizeY { get { return screensizeY; } }

    public static int GetBuy(EnumBuy id)
    {
        int cost = 0;

        switch (id)
        {
            case EnumBuy.Build:
                if (activeBuildParent != null)
                {
                    if (activeBuild.buildCost.lvl < activeBuildParent.buildCost.lvl)
                        cost = activeBuild.GetBuildCost();
                }
                else
                    cost = activeBuild.GetBuildCost();
                break;
            case EnumBuy.Special1:
                cost = activeBuild.GetSpecCost(0);
                break;
            case EnumBuy.Special2:
                cost = activeBuild.GetSpecCost(1);
                break;
            case EnumBuy.Special3:
                cost = activeBuild.GetSpecCost(2);
                break;
        }
        return cost;
    }
    public static bool CanBuy(EnumBuy id)
    {
        bool canBuy = false;
        switch (id)
        {
            case EnumBuy.Build:
                if (activeBuildParent != null)
                {
                    if (activeBuild.buildCost.lvl < activeBuildParent.buildCost.lvl)
                        canBuy = activeBuild.GetCanBuy(0);
                }
                else
                    canBuy = activeBuild.GetCanBuy(0);
                break;
            case EnumBuy.Special1:
                canBuy = activeBuild.GetCanBuy(1);
                break;
            case EnumBuy.Special2:
                canBuy = activeBuild.GetCanBuy(2);
                break;
            case EnumBuy.Special3:
                canBuy = activeBuild.GetCanBuy(3);
                break;
        }
        return canBuy;
    }

    public static bool Buy(EnumBuy id)
    {
        bool isBuyed = false;
        switch (id)
        {
            case EnumBuy.Build:
                if (activeBuild.TimeIs.Done())
                {
                    if (activeBuild.CanRepair())
                    {
                        activeBuild.Repair();
                        isBuyed = true;
                    }
                    else
                    {
                        if (activeBuildParent != null)
                        {
                            if (activeBuild.buildCost.lvl < activeBuildParent.buildCost.lvl)
                                isBuyed = activeBuild.Buy();
                        }
                        else
                            isBuyed = activeBuild.Buy();
                    }
                }
                else
                {
                    int LoseGems = Mathf.CeilToInt(activeBuild.TimeIs.timer / gemstotime);
                    isBuyed = LoseGems <= GetGems();
                    if (isBuyed)
                    {
                        AddGems(-LoseGems);
                        activeBuild.TimeIs.UpTime(0);
                    }
                }
                break;
            case EnumBuy.Special1:
                isBuyed = activeBuild.BuySpecial(0); 
                break;
            case EnumBuy.Special2:
                isBuyed = activeBuild.BuySpecial(1);
                break;
            case EnumBuy.Special3:
                isBuyed = activeBuild.BuySpecial(2);
                break;
            case EnumBuy.Trans:
                isBuyed = GetGems() > 0 && GemsLog > 0;
                if (isBuyed)
                {
                    if (TransLog > 0)
                        AddCoins(TransLog);
                    AddGems(-GemsLog);
                    TransLog = 0;
                    GemsLog = 0;
                }
                break;
            case EnumBuy.ShopADS:
                all_buy_gems += 3;
                AddGems(3);
                isBuyed = true;
                break;
            case EnumBuy.Shop1:
                all_buy_gems += uint.Parse(GetLangHash("Cost1"));
                AddGems(int.Parse(GetLangHash("Cost1")));
                isBuyed = true;
                break;
            case EnumBuy.Shop2:
                all_buy_gems += uint.Parse(GetLangHash("Cost2"));
                AddGems(int.Parse(GetLangHash("Cost2")));
                isBuyed = true;
                break;
            case EnumBuy.Shop3:
                all_buy_gems += uint.Parse(GetLangHash("Cost3"));
                AddGems(int.Parse(GetLangHash("Cost3")));
                isBuyed = true;
                break;
            case EnumBuy.Shop4:
                all_buy_gems += uint.Parse(GetLangHash("Cost4"));
                AddGems(int.Parse(GetLangHash("Cost4")));
                isBuyed = true;
                break;
        }
        return isBuyed;
    }

    public static EnumBuy LastBuyNocComplite = EnumBuy.Null;
    public static ulong TransLog = 0;
    public static int GemsLog = 0;

    #region ADS
    public static string ADSID = "YOUR_UNITY_ADS_GAME_ID";
    public static bool TempSoundOff = false;
    public static long TempCountForBuy = 0;
    #endregion
    public static void InitUADS()
    {
        if (UnityEngine.Advertisements.Advertisement.isSupported)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(ADSID);
            Debug.Log("ADS Initialized:" + UnityEngine.Advertisements.Advertisement.isInitialized);
        }else
        {
            Debug.LogWarning(Application.platform + "Not Supported!");
        }
    }
    #region Init
    public static void Init(LangSelect[] lang,TextAsset builds,TextAsset[] spec,TextAsset rocks)
    {
        ReSize(Camera.main);
        InitUADS();
        if (initialized) return;

        LangS = lang;

        int i = 0;
        int def = 0;
        foreach (var item in LangS)
        {
            if (item.lang == SystemLanguage.Unknown) def = i;
            if (item.lang == Application.systemLanguage)
            {
                LoadLang(item.file);
                break;
            }
            i++;
        }
        if (i == LangS.Length)
        {
            Debug.Log(LangS[def].lang);
            LoadLang(LangS[def].file);
        }

        LoadBuildes(builds);
        build iParent = GetBuild("Mine");
        GetBuild("Mill").ParentBuild = iParent;
        GetBuild("Smithy").ParentBuild = iParent;
        GetBuild("Sluice").ParentBuild = iParent;
        for (int k = 0; k < spec.Length; k++)
            LoadSpecial(buildes[k], spec[k]);

        bdRock = LoadRocks(rocks);

        #region skills character
        bdchar[0] = new Character(1, 1, 1, 1f, 1f, 0, 1.0f, 1.02f, 1, 0,0, "Joe");
        bdchar[0].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.02f, 0f, 2, 1500, 2);
        bdchar[0].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.04f, 0f, 4, 15000, 5);
        bdchar[0].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.06f, 0f, 8, 112500, 10);
        bdchar[0].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.08f, 0f, 16, 562500, 15);
        bdchar[0].Gift();

        bdchar[1] = new Character(1, 1, 1, 1.05f, 0.7f, 0, 1.0f, 1.00f, 1, 0,600, "Bufalo");
        bdchar[1].AddSkill(0f, 0f, 0f, 0.1f, -0.025f, 0f, 0f, 0.000f, 0f, 2, 2500, 3);
        bdchar[1].AddSkill(0f, 0f, 0f, 0.15f, -0.05f, 0f, 0f, 0.000f, 0f, 4,30000, 10);
        bdchar[1].AddSkill(0f, 0f, 0f, 0.2f, -0.0725f, 0f, 0f, 0.000f, 0f, 6,326500 , 25);
        bdchar[1].AddSkill(0f, 0f, 0f, 0.25f, -0.1f, 0f, 0f, 0.000f, 0f, 8, 1224500, 40);
        bdchar[1].AddSkill(0f, 0f, 0f, 0.3f, -0.125f, 0f, 0f, 0.000f, 0f, 12,3265500, 90);
        bdchar[1].AddSkill(0f, 0f, 0f, 0.35f, -0.15f, 0f, 0f, 0.000f, 0f, 16,4898375, 150);

        bdchar[2] = new Character(1.14f, 1.10f, 1, 1f, 1.0f, 0, 1.0f, 1.0f, 1, 0,1700, "Bill");
        bdchar[2].AddSkill(0.02f, 0f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 2, 6000, 5);
        bdchar[2].AddSkill(0.04f, 0.25f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 4,   44000  , 10);
        bdchar[2].AddSkill(0.06f, 0.50f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 6, 117500, 25);
        bdchar[2].AddSkill(0.08f, 0.075f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 8, 175875, 40);
        bdchar[2].AddSkill(0.10f, 0.100f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 12,  234500, 90);
        bdchar[2].AddSkill(0.12f, 0.125f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 16, 351750, 150);
        bdchar[2].AddSkill(0.14f, 0.150f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 20, 562800, 220);
        bdchar[2].AddSkill(0.16f, 0.175f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 24, 938000, 300);
        bdchar[2].AddSkill(0.18f, 0.200f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f,28,  1608000 , 390);
     
        bdchar[2].AddSkill(0.20f, 0.225f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 32, 2813625, 500);
        bdchar[2].AddSkill(0.22f, 0.250f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 36,5002000 , 620);
        bdchar[2].AddSkill(0.24f, 0.275f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 40, 9004600, 750);
        bdchar[2].AddSkill(0.26f, 0.300f, 0f, 0f, 0f, 0f, 0f, 0.00f, 0f, 44, 16372000, 890);

        bdchar[3] = new Character(1, 1, 1, 1f, 1f, 12.5f, 0.9f, 1, 1f, 0, 1300, "Sally");
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 5f, -0.050f, 0f, 0f, 2, 4000, 5);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 7.5f, -0.10f, 0f, 0f, 4, 36000, 10);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 10f, -0.125f, 0f, 0f, 6, 144000, 25);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 12.5f, -0.15f, 0f, 0f, 8, 540000, 40);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 15f, -0.175f, 0f, 0f, 12, 1440000, 90);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 17.5f, -0.20f, 0f, 0f, 16, 2101000, 150);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 20f, -0.225f, 0f, 0f, 20, 3361600, 220);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 22.5f, -0.250f, 0f, 0f, 24, 5602500, 300);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 25f, -0.275f, 0f, 0f, 28, 9604500, 390);
        bdchar[3].AddSkill(0f, 0f, 0f, 0f, 0f, 27.5f, -0.300f, 0f, 0f, 32, 16808000, 500);

        bdchar[4] = new Character(1, 1, 1, 1f, 1f, 1f, 1f, 1f, 1.05f, 0, 950, "Mechanik");
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.125f, 2, 3250, 4);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.150f, 4, 19500, 10);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.175f, 6, 143000, 25);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.200f, 8, 429000, 40);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.225f, 12, 858000, 90);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.250f, 16, 1287000, 150);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.275f, 20, 2059200, 220);
        bdchar[4].AddSkill(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0.300f, 24, 3432000, 300);
        #endregion

        GetBuild("Mine").Gift();
        artefact[0] = new Artefact(0, 1, 1, 1, 1, 1, 1, 1, 1);
        artefact[1] = new Artefact(45, 1, 1, 3, 15, 1f, 1, 1, 1);
        artefact[2] = new Artefact(45, 1, 1, 1, 1, 2.5f, 216, 1, 1);
        artefact[3] = new Artefact(30, 1, 2.5f, 1, 1, 1, 1, 1, 1);

        Color descr = new Color(0, 0.68f, 0);
        salers[0] = new CostBuy("ShopCost1", "ShopBuy1", "Cost1", Color.black, descr);
        salers[1] = new CostBuy("ShopCost2", "ShopBuy2", "Cost2", Color.black, descr);
        salers[2] = new CostBuy("ShopCost3", "ShopBuy3", "Cost3", Color.black, descr);
        salers[3] = new CostBuy("ShopCost4", "ShopBuy4", "Cost4", Color.black, descr);

        Debug.Log("Engine Init");
        Load();
        initialized = true;
    }
    #endregion
    public static bool initialized = false;
    public static void Update()
    {
        foreach (var item in buildes)
        {
            item.Update();
        }
        ProfCoins += Time.fixedDeltaTime;
        if(ProfCoins > 1)
        {
            AddCoins((long)(SluiceProfCoins * (int)ProfCoins));
            ProfCoins %= 1f;
        }
        if (sounds_on && !TempSoundOff)
            sndVT = 1;
        else
            sndVT = 0;
        if (music_on && !TempSoundOff)
            mscVT = 1;
        else
            mscVT = 0;
        sndV += (sndVT - sndV) * Time.fixedDeltaTime * 3;
        mscV += (mscVT - mscV) * Time.fixedDeltaTime * 3;

        if(ASource != null)
        {
            ASource.volume = sndV * sndVM;
            ASource.mute = sndV < 0.1f;
        }
        if (AEffects != null)
        {
            AEffects.volume = sndV * effVM;
            AEffects.mute = sndV < 0.1f;
        }
        if (AMusic != null)
        {
            AMusic.volume = mscV * mscVM;
            AMusic.mute = mscV < 0.1f;

        }
    }
    public static void ZeroVolume()
    {
        sndV = 0;
        mscV = 0;
        TempSoundOff = false;
        if (ASource != null)
        {
            ASource.volume = sndV * sndVM;
            ASource.mute = sndV < 0.1f;
        }
        if (AEffects != null)
        {
            AEffects.volume = sndV * effVM;
            AEffects.mute = sndV < 0.1f;
            if (AE.gameObject.activeSelf) AE.Play();
        }
        if (AMusic != null)
        {
            AMusic.volume = mscV * mscVM;
            AMusic.mute = mscV < 0.1f;
            if (AM.gameObject.activeSelf)  AM.Play();
        }
    }
#region Save System

    public static void ClearSave()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("SaveVersion", SaveVersion);
        Debug.Log("Clear");
    }

    public static void GIVEMYWALLET()
    {
        try {
            string addstr = "MMC";
#if UNITY_ANDROID
            addstr += "AOS";
#endif
#if UNITY_IPHONE
            addstr+="IPH";
#endif
            string data = string.Format(addstr+"\nGive%20my%20Wallet\n{0}|{1}", (int)Application.systemLanguage,
                salers[0].ToString() + "|" + salers[1].ToString() + "|" + salers[2].ToString()+"|"+salers[3].ToString());
            Client.SendMess(data);
            string MESS = Client.TakeMess();
            string Decode = Client.Base64Decode(MESS);

            string[] s = Decode.Split('|');
            int day = int.Parse(s[0]);
            SaleEndDate = DateTime.Today;
            if (day > 0)
            {
                SaleTime = true;
                SaleEndDate = SaleEndDate.AddDays(day);
            }
            salers[0].SetParam(s[1]);
            salers[1].SetParam(s[2]);
            salers[2].SetParam(s[3]);
            salers[3].SetParam(s[4]);
        }catch(Exception ex)
        {
            Debug.Log("Ошибка ответа сервера:" + ex);
        }
    }
    private static string defaultServer = "gameserver.example";
    public static bool isconnectedretry = true;
    public static bool SaveTest()
    {
        string ID = PlayerPrefs.GetString("U", "null");
        string Password = PlayerPrefs.GetString("I", "null");
        if (ID.Contains("null") || Password.Contains("null")) return false;

        bool result = false;
#region Soft Server
            try
            {
                if (Client.Connect(PlayerPrefs.GetString("Server", defaultServer)))
                {
                    Debug.Log("Соединяю.");
                    string mass = Client.TakeMess();
                    if (mass.Contains("WAU"))
                    {
                    string addstr = "MMC";
#if UNITY_ANDROID
                    addstr += "AOS";
#endif
#if UNITY_IPHONE
            addstr+="IPH";
#endif
                        Client.SendMess(string.Format(addstr + "\n{0}\n{1}", ID, Password));
                        string mass2 = "next";
                        while (!(mass2).Contains("Updated"))
                            switch ((mass2 = Client.TakeMess()))
                        {
                            case "GetData":
                                savedata = Convert.ToBase64String(SaveSaveServer());
                                Client.SendMess(savedata);
                                break;
                            case "Load":
                                Client.SendMess("1");
                                string STR = Client.TakeMess();
                                Client.SendMess("2");
                                savedata = STR.Replace("Updated", string.Empty);
                                string t = Client.Base64Decode(savedata);
                                if(t!=null)
                                LoadSaveServer(Convert.FromBase64String(savedata));

                                result = true;
                            GIVEMYWALLET();
                            break;
                            case "Reg":
                                    GIVEMYWALLET();
                                    break;
                            }

                    }
                    Client.Close();
                }
            }
            catch (NullReferenceException nre)
            {
                Client.Close();
                Debug.LogWarning("Server Drop this clent:" + ID + "\n" + nre);
            }
            catch (Exception ex)
            {
                Client.Close();
                Debug.LogError(ex);
            }
        
            #endregion
        return result;
    }
    public static void LoadSaveServer(byte[] Buffer)
    {
        Stream stream = new MemoryStream(Buffer);
        BinaryReader br = new BinaryReader(stream);

        int version = br.ReadInt32();
        if (SaveVersion == version)
        {
            string[] strdate = br.ReadString().Split('.', ' ', ':');
            DateTime dt = new DateTime(int.Parse(strdate[2]), int.Parse(strdate[1]), int.Parse(strdate[0]),
                int.Parse(strdate[3]), int.Parse(strdate[4]), int.Parse(strdate[5]));

            TimeSpan period = DateTime.Now - dt;
            all_time_in_game = br.ReadUInt64();
            all_time_in_cave = br.ReadDouble();

            all_money = br.ReadUInt64();
            all_gems = br.ReadUInt32();
            all_click = br.ReadUInt64();
            all_broke_rocks = br.ReadUInt64();
            all_stars = br.ReadInt32();
            all_artefacts = br.ReadUInt32();
            all_buy_gems = br.ReadUInt32();
            all_buy_artefacts = br.ReadUInt32();

            moneys = br.ReadUInt64();
            gems = br.ReadInt32();

            sounds_on = br.ReadBoolean();
            music_on = br.ReadBoolean();
            vibro_on = br.ReadBoolean();

            charSelect = br.ReadInt32();
            bdchar[0].Unlocked = br.ReadBoolean();
            bdchar[1].Unlocked = br.ReadBoolean();
            bdchar[2].Unlocked = br.ReadBoolean();
            bdchar[3].Unlocked = br.ReadBoolean();
            bdchar[4].Unlocked = br.ReadBoolean();
            Trening = br.ReadBoolean();

            artefact[1].cout = br.ReadInt32();
            artefact[2].cout = br.ReadInt32();
            artefact[3].cout = br.ReadInt32();

            achivStr = br.ReadString();
            string t;
            float timerB;
            foreach (var item in buildes)
            {
                t = br.ReadString();
                item.LoadState(t);
                timerB = item.TimeIs.timer;
                item.TimeIs.timer -= (float)period.TotalSeconds;
                if (item.TimeIs.Done() && item.GetLVL() > 0 && !item.LVLUP())
                {
                    item.Health -= (float)period.TotalSeconds - timerB;
                }
                if (Math.Abs(item.Health) > item.HealthDay) { item.LVLDown(); }
                if (item.TimeIs.timer < 0)
                {
                    item.TimeIs.timer = 0f;
                }
            }

            rockOpen = br.ReadByte();
            rockSel = br.ReadByte();
            for (int i = 0; i < 200; i++)
            {
                bdRock[i].stars = br.ReadByte();
            }
        }
    }

    public static byte[] SaveSaveServer()
    {
        Stream stream = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(stream);
        BinaryReader br = new BinaryReader(stream);

        DateTime dt = DateTime.Parse(PlayerPrefs.GetString("LastData", DateTime.Now.ToString()));

        bw.Write(SaveVersion);
        bw.Write(string.Format("{0:00}.{1:00}.{2} {3:00}:{4:00}:{5:00}",
            dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute, dt.Second));

        bw.Write(all_time_in_game + (ulong)Time.time);
        bw.Write(all_time_in_cave);
        bw.Write(all_money);
        bw.Write(all_gems);
        bw.Write(all_click);
        bw.Write(all_broke_rocks);
        bw.Write(all_stars);
        bw.Write(all_artefacts);
        bw.Write(all_buy_gems);
        bw.Write(all_buy_artefacts);

        bw.Write(moneys);
        bw.Write(gems);
        bw.Write(sounds_on);
        bw.Write(music_on);
        bw.Write(vibro_on);
        bw.Write(charSelect);
        bw.Write(bdchar[0].Unlocked);
        bw.Write(bdchar[1].Unlocked);
        bw.Write(bdchar[2].Unlocked);
        bw.Write(bdchar[3].Unlocked);
        bw.Write(bdchar[4].Unlocked);
        bw.Write(Trening);

        bw.Write(artefact[1].cout);
        bw.Write(artefact[2].cout);
        bw.Write(artefact[3].cout);

        bw.Write(achivStr);

        foreach (var item in buildes)
        {
            bw.Write(item.SaveState());
        }

        bw.Write(rockOpen);
        bw.Write(rockSel);

        for (int i = 0; i < bdRock.Length; i++)
        {
            bw.Write(bdRock[i].stars);
        }
        bw.Write(255);


        stream.Seek(0, 0);
        byte[] ret = new byte[stream.Length];
        for (int i = 0; i < ret.Length; i++)
        {
            ret[i] = br.ReadByte();
        }

        bw.Close();
        br.Close();
        stream.Close();

        return ret;
    }

    public static void Save()
    {
        if (Quit) return;
        LocalNotification.CancelAllNotification();
        PlayerPrefs.SetString("ADSads", timerADS.ToString());
        PlayerPrefs.SetInt("SaveVersion",SaveVersion);
        PlayerPrefs.SetString("player_money",moneys.ToString());
        PlayerPrefs.SetString("player_gems", gems.ToString());   
 
        PlayerPrefs.SetString("all_money", all_money.ToString());
        PlayerPrefs.SetString("all_gems", all_gems.ToString());
        PlayerPrefs.SetString("all_clicl", all_click.ToString());
        PlayerPrefs.SetString("all_broke", all_broke_rocks.ToString());
        PlayerPrefs.SetString("all_stars", all_stars.ToString());
        PlayerPrefs.SetString("all_time", (all_time_in_game + (ulong)Time.time).ToString());
        PlayerPrefs.SetString("all_time_cave", all_time_in_cave.ToString());
        PlayerPrefs.SetString("all_artefacts", all_artefacts.ToString());
        PlayerPrefs.SetString("all_buy_gems", all_buy_gems.ToString());
        PlayerPrefs.SetString("all_buy_artefacts", all_buy_artefacts.ToString());
            
        PlayerPrefs.SetString("Setting_sounds", sounds_on.ToString());
        PlayerPrefs.SetString("Setting_music", music_on.ToString());
        PlayerPrefs.SetString("Setting_vibro", vibro_on.ToString());
        PlayerPrefs.SetString("Setting_charSelect", charSelect.ToString());

        PlayerPrefs.SetString("character_1", bdchar[0].Unlocked.ToString());
        PlayerPrefs.SetString("character_1l",(bdchar[0].skillLVL + 10f).ToString());
        PlayerPrefs.SetString("character_2", bdchar[1].Unlocked.ToString());
        PlayerPrefs.SetString("character_2l",(bdchar[1].skillLVL + 10f).ToString());
        PlayerPrefs.SetString("character_3", bdchar[2].Unlocked.ToString());
        PlayerPrefs.SetString("character_3l",(bdchar[2].skillLVL + 10f).ToString());
        PlayerPrefs.SetString("character_4", bdchar[3].Unlocked.ToString());
        PlayerPrefs.SetString("character_4l",(bdchar[3].skillLVL + 10f).ToString());
        PlayerPrefs.SetString("character_5", bdchar[4].Unlocked.ToString());
        PlayerPrefs.SetString("character_5l",(bdchar[4].skillLVL + 10f).ToString());
        PlayerPrefs.SetString("Setting_Trening", Trening.ToString());

        PlayerPrefs.SetString("Artefact1_Size", artefact[1].cout.ToString());
        PlayerPrefs.SetString("Artefact2_Size", artefact[2].cout.ToString());
        PlayerPrefs.SetString("Artefact3_Size", artefact[3].cout.ToString());

        PlayerPrefs.SetString("Achivmient", achivStr);

        PlayerPrefs.SetFloat("Setting_other", maxCLKSpd);

        
        int i = 0;
        foreach (var item in buildes)
        {
            PlayerPrefs.SetString("Build_"+item.name,item.SaveState());
            if(item.TimeIs.timer > 1)
                LocalNotification.SendNotification(i, 
                    Mathf.CeilToInt(item.TimeIs.timer),
                    "Money Mine Clicker",
                    string.Format(GetLangHash("BuildComplited"),GetLangHash(item.name)),
                    new Color32(0xff, 0x44, 0x44, 255), 
                    true, 
                    false, 
                    false, 
                    "app_icon");
            if (item.GetLVL() > 0 && item.Health > 60)
            {
                LocalNotification.SendNotification(i+buildes.Length,
                Mathf.CeilToInt(item.TimeIs.timer + (item.Health-item.HealthDay*0.25f)),
                "Money Mine Clicker",
                string.Format(GetLangHash("BuildAlarm1"), GetLangHash(item.name)),
                new Color32(0xff, 0x44, 0x44, 255),
                true,
                false,
                false,
                "app_icon");
            }
            i++;
        }
        LocalNotification.SaveNotification();

        string s = (char)(rockOpen+1) + "" + (char)(rockSel+1);
        foreach (var item in bdRock)
        {
            s += (((char)(item.stars+1)).ToString());
        }
        PlayerPrefs.SetString("RocksAndSett", s);



        PlayerPrefs.SetString("LastData",DateTime.Now.ToString());

        PlayerPrefs.Save();

        if(SaveTest())
            Debug.Log("Save Game On Server");
        Debug.Log("Save");
    }

    public static void LoadConvert()
    {
        build x;
        int timer = 0;
        int lUpTimer = 0;
        if (PlayerPrefs.HasKey("wastraining"))
        {
            if (PlayerPrefs.GetInt("wastraining", 0) == 1)
                Trening = false;
            else
                Trening = true;
        }else
        {
            return;
        }
        if (PlayerPrefs.HasKey("Шахта"))
        {
            x = GetBuild("Mine");
            if (PlayerPrefs.HasKey("lastSecond_Шахта"))
            {
                x.Up = true;
                lUpTimer = timer = 60;
            }
            x.LoadState(string.Format("{0}:{1}:{2}", timer, lUpTimer, PlayerPrefs.GetInt("Шахта", 1)));
            timer = lUpTimer = 0;
        }
        if (PlayerPrefs.HasKey("Плавильня_BUYED"))
        {
            x = GetBuild("Smithy");
            if (PlayerPrefs.HasKey("lastSecond_Плавильня"))
            {
                x.Up = true;
                lUpTimer = timer = 60;
            }
            x.LoadState(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", 
                timer, 
                lUpTimer,
                PlayerPrefs.GetInt("Плавильня",PlayerPrefs.GetInt("Плавильня_BUYED", 0)),
                PlayerPrefs.GetInt("damageLevel" , 0),
                PlayerPrefs.GetInt("pickerKritKLevel", 0),
                PlayerPrefs.GetInt("pickerKrDmgChangeLevel" , 0)
                ));
            timer = lUpTimer = 0;
        }

        if (PlayerPrefs.HasKey("Промывка_BUYED"))
        {
            x = GetBuild("Sluice");
            if (PlayerPrefs.HasKey("lastSecond_Промывка"))
            {
                x.Up = true;
                lUpTimer = timer = 45;
            }
            x.LoadState(string.Format("{0}:{1}:{2}:{3}:{4}:{5}",
                timer,
                lUpTimer,
                PlayerPrefs.GetInt("Промывка",PlayerPrefs.GetInt("Промывка_BUYED", 0)),
                PlayerPrefs.GetInt("gemsPrecentLevel" , 0),
                PlayerPrefs.GetInt("profitPrecentLevel", 0),
                PlayerPrefs.GetInt("artefactPrecentLevel" , 0)
                ));
            timer = lUpTimer = 0;

        }
        if (PlayerPrefs.HasKey("Дробилка_BUYED"))
        {
            x = GetBuild("Mill");
            if (PlayerPrefs.HasKey("lastSecond_Дробилка"))
            {
                x.Up = true;
                lUpTimer = timer = 45;
            }
            x.LoadState(string.Format("{0}:{1}:{2}:{3}:{4}:{5}",
                timer,
                lUpTimer,
                PlayerPrefs.GetInt("Дробилка",PlayerPrefs.GetInt("Дробилка_BUYED", 0)),
                PlayerPrefs.GetInt("autoClickActive" , 0),
                PlayerPrefs.GetInt("autoClickDamageLevel" , 0),
                PlayerPrefs.GetInt("autoClickSpeedLevel" , 0)
                ));
            timer = lUpTimer = 0;
        }
        if (PlayerPrefs.HasKey("МУДРЫЙ БИЗОН")&& PlayerPrefs.GetInt("МУДРЫЙ БИЗОН",0)==1)
        {
            bdchar[1].Unlocked = true;
        }

        if(PlayerPrefs.HasKey("ЗДОРОВЯК БИЛ") && PlayerPrefs.GetInt("ЗДОРОВЯК БИЛ", 0) == 1)
        {
            bdchar[2].Unlocked = true;
        }

        if (PlayerPrefs.HasKey("МИЛАШКА САЛЛИ") && PlayerPrefs.GetInt("МИЛАШКА САЛЛИ", 0) == 1)
        {
            bdchar[3].Unlocked = true;
        }

        all_click = (ulong)PlayerPrefs.GetInt("clickLevel", 0);
        all_broke_rocks = (ulong)PlayerPrefs.GetInt("brStones", 0);
        all_artefacts = (uint)PlayerPrefs.GetInt("drArts", 0);


        all_click = (ulong)PlayerPrefs.GetInt("clickLevel" , 0);
        all_time_in_game = (ulong)PlayerPrefs.GetInt("gameTime" , 0);
        moneys = ulong.Parse(PlayerPrefs.GetString("coin", "0"));
        gems = PlayerPrefs.GetInt("gems", 0);

        all_money = ulong.Parse(PlayerPrefs.GetString("allCoin_TS", "0"));
        all_gems = (uint)PlayerPrefs.GetInt("drGems", 0);

        achivStr = string.Format("{0}{1}{2}{3}{4}",
            (char)(PlayerPrefs.GetInt("clickL")+42),
              (char)(PlayerPrefs.GetInt("starsL") + 42),
                (char)(PlayerPrefs.GetInt("profitL") + 42),
                  (char)(PlayerPrefs.GetInt("stonesL") + 42),
                    (char)(PlayerPrefs.GetInt("mianLvl") + 42)
        );

        Debug.Log("loadOld");
        PlayerPrefs.DeleteAll();
    }


    public static void Load()
    {
         if (Quit) return;
        #region Logger
        int ver = PlayerPrefs.GetInt("SaveVersion",-1);
        if (ver == -1)
        {
            LoadConvert();
            Save();
            Load();
            return;
        }
        #endregion
        DateTime lastnow = DateTime.Now;
        dataLast = DateTime.Parse(PlayerPrefs.GetString("LastData", DateTime.Now.ToString()));
        TimeSpan result = lastnow - dataLast;
        if(result.TotalHours < -1.0)
        {
            Debug.LogWarning("DETECTED TIME TRAVEL!!!");
            Debug.Log(string.Format(GetLangHash("TIMETRAVEL"), dataLast.ToString()));
            AndroidToast.ShowToastNotification(string.Format(GetLangHash("TIMETRAVEL"), dataLast.ToString()), 5);

            if (Application.loadedLevelName != "MainMenu")
                Application.LoadLevel("MainMenu");
            TimeTravel = true;
            PlayerPrefs.SetString("TimeTravel", bool.TrueString);
            return;
        }

        LocalNotification.Init();
        LocalNotification.CancelAllNotification();
        LocalNotification.LoadNotification();



        timerADS = DateTime.Parse(PlayerPrefs.GetString("ADSads", DateTime.Now.ToString()));

        moneys = ulong.Parse(PlayerPrefs.GetString("player_money","0"));
        gems = int.Parse(PlayerPrefs.GetString("player_gems","0"));

        all_money = ulong.Parse(PlayerPrefs.GetString("all_money", "0"));
        all_gems = uint.Parse(PlayerPrefs.GetString("all_gems", "0"));
        all_click = ulong.Parse(PlayerPrefs.GetString("all_clicl", "0"));
        all_broke_rocks = ulong.Parse(PlayerPrefs.GetString("all_broke", "0"));
        all_stars = int.Parse(PlayerPrefs.GetString("all_stars", "0"));
        all_time_in_game = ulong.Parse(PlayerPrefs.GetString("all_time", "0"));
        all_time_in_cave = double.Parse(PlayerPrefs.GetString("all_time_cave", all_time_in_game.ToString()));
        all_artefacts = uint.Parse(PlayerPrefs.GetString("all_artefacts", "0"));
        all_buy_gems = uint.Parse(PlayerPrefs.GetString("all_buy_gems", "0"));
        all_buy_artefacts = uint.Parse(PlayerPrefs.GetString("all_buy_artefacts", "0"));

        sounds_on = bool.Parse(PlayerPrefs.GetString("Setting_sounds", true.ToString()));
        music_on = bool.Parse(PlayerPrefs.GetString("Setting_music", true.ToString()));
        vibro_on = bool.Parse(PlayerPrefs.GetString("Setting_vibro", true.ToString()));
        charSelect = int.Parse(PlayerPrefs.GetString("Setting_charSelect", "0"));

        bdchar[0].Unlocked = bool.Parse(PlayerPrefs.GetString("character_1", bool.TrueString));
        if (PlayerPrefs.HasKey("character_1l"))
        {
                bdchar[0].skillLVL = float.Parse(PlayerPrefs.GetString("character_1l"));
            if (bdchar[0].skillLVL < 10)
            {
                bdchar[0].skillLVL = Mathf.CeilToInt(bdchar[0].skillLVL * bdchar[0].skills.Count);
            }else
            {
                bdchar[0].skillLVL -= 10;
            }
        }
        bdchar[0].CalcCost();

        bdchar[1].Unlocked = bool.Parse(PlayerPrefs.GetString("character_2", bool.FalseString));
        if (PlayerPrefs.HasKey("character_2l"))
        {
            bdchar[1].skillLVL = float.Parse(PlayerPrefs.GetString("character_2l"));
            if (bdchar[1].skillLVL < 10)
            {
                bdchar[1].skillLVL = (bdchar[1].skillLVL * bdchar[1].skills.Count);
            }
            else
            {
                bdchar[1].skillLVL -= 10;
            }
        }
        bdchar[1].CalcCost();

        bdchar[2].Unlocked = bool.Parse(PlayerPrefs.GetString("character_3", bool.FalseString));
        if (PlayerPrefs.HasKey("character_3l"))
        {
            bdchar[2].skillLVL = float.Parse(PlayerPrefs.GetString("character_3l"));
            if (bdchar[2].skillLVL < 10)
            {
                bdchar[2].skillLVL = Mathf.CeilToInt(bdchar[2].skillLVL * bdchar[2].skills.Count);
            }
            else
            {
                bdchar[2].skillLVL -= 10;
            }
        }
        bdchar[2].CalcCost();

        bdchar[3].Unlocked = bool.Parse(PlayerPrefs.GetString("character_4", bool.FalseString));
        if (PlayerPrefs.HasKey("character_4l"))
        {
            bdchar[3].skillLVL = float.Parse(PlayerPrefs.GetString("character_4l"));
            if (bdchar[3].skillLVL < 10)
            {
                bdchar[3].skillLVL = Mathf.CeilToInt(bdchar[3].skillLVL * bdchar[3].skills.Count);
            }
            else
            {
                bdchar[3].skillLVL -= 10;
            }
        }
        bdchar[3].CalcCost();

        bdchar[4].Unlocked = bool.Parse(PlayerPrefs.GetString("character_5", bool.FalseString));
        if (PlayerPrefs.HasKey("character_5l"))
        {
            bdchar[4].skillLVL = float.Parse(PlayerPrefs.GetString("character_5l"));
            if (bdchar[4].skillLVL < 10)
            {
                bdchar[4].skillLVL = Mathf.CeilToInt(bdchar[4].skillLVL * bdchar[4].skills.Count);
            }
            else
            {
                bdchar[4].skillLVL -= 10;
            }
        }
        bdchar[4].CalcCost();

        Trening = bool.Parse(PlayerPrefs.GetString("Setting_Trening", bool.TrueString));

        artefact[1].cout = int.Parse(PlayerPrefs.GetString("Artefact1_Size", "0"));
        artefact[2].cout = int.Parse(PlayerPrefs.GetString("Artefact2_Size", "0"));
        artefact[3].cout = int.Parse(PlayerPrefs.GetString("Artefact3_Size", "0"));

        achivStr = PlayerPrefs.GetString("Achivmient");

        #region other settings and tutorial
        maxCLKSpd = PlayerPrefs.GetFloat("Setting_other", 1f);
        #endregion

        float timerB;
        foreach (var item in buildes)
        {
            item.LoadState(PlayerPrefs.GetString("Build_"+item.name, "noone"));
            timerB = item.TimeIs.timer;
            item.TimeIs.timer -= (float)result.TotalSeconds;
            if (item.TimeIs.Done() && item.GetLVL() > 0 && !item.LVLUP())
            {
                item.Health -= (float)result.TotalSeconds - timerB;
            }
            if (Mathf.Abs(item.Health) > item.HealthDay) { item.LVLDown(); }
            if (item.TimeIs.timer < 0)
            {
                item.TimeIs.timer = 0f;
            }
        }
        AddCoins((long)(SluiceProfCoins* Mathf.Clamp((float)result.TotalSeconds,0,86400*2)));

        char[] savedata = PlayerPrefs.GetString("RocksAndSett", string.Empty).ToCharArray();
        if ( savedata.Length > 0)
        {
            rockOpen = (byte)(savedata[0] - 1);
            rockSel = (byte)(savedata[1] - 1);

            int i = 2;
            foreach (var item in bdRock)
            {
                if (i >= savedata.Length)
                {
                    item.stars = 0;
                }
                else
                    item.stars = (byte)(savedata[i] - 1);
                i++;
            }
            
        }

        if (SaveTest())
        {
            Debug.Log("Load From Server");
        }
        else
            Debug.Log("Load");
    }

    public static bool Quit = false;
#endregion

    public static RockInfo[] LoadRocks( TextAsset txt)
    {
        List<RockInfo> info = new List<RockInfo>();
        string[] strings = txt.text.Split(new char[] { '\n' });
        string[] part;//для секции
        RockInfo rock;

        for (int i = 1; i < strings.Length; i++)
        {
            if (strings[i].Length < 1) break;
            part = strings[i].Split(new char[] { ';' });
            rock = new RockInfo();
            rock.Name = part[0];
            rock.HP = int.Parse(part[1]); rock.armor = int.Parse(part[2]);
            rock.cost = int.Parse(part[3]); rock.gemsDrop = int.Parse(part[4]);
            info.Add(rock);
        }
        rockCout = info.Count;
        return info.ToArray();
    }

    public static void LoadLang(TextAsset txt)
    {
        langKey = new Dictionary<string, string>();
        string[] strings = txt.text.Split(new char[] { '\n' });

        int i = 0;

        string key = string.Empty;
        string value = string.Empty;
        string temp = string.Empty;

        while(i < strings.Length)
        {
            value += '\n';
            if (strings[i].Contains(":end"))
            {
                int ctnDel = value.LastIndexOf("\n");
                temp = value.Remove(ctnDel);
                if(temp.StartsWith("\n"))
                    value = temp.Remove(0, 1);
                langKey.Add(key, value);
                value = string.Empty;
                i++;
                continue;
            }else
            {
                value += strings[i];
                if (strings[i].StartsWith(":"))
                {
                    key = strings[i].Replace(":", string.Empty);
                    value = string.Empty;
                }
                i++;
                continue;
            }
        }

    }
    public static void LoadBuildes(TextAsset txt)
    {
        string[] strings = txt.text.Split(new char[] { '\n' });
        if (strings[0].Contains("BV1"))
        {
            build tempBuild;
            byte leight = byte.Parse(strings[1]);//длина массива домов
            byte s = 0;
            byte index = 0;
            byte i = 2;
            byte j = 0;
            buildes = new build[leight];

            while (index < leight)
            {
                tempBuild = new build();
                j = 0;
                tempBuild.name = strings[i].Remove(0, 1).Normalize();
                i++;
                s = byte.Parse(strings[i]);//количество костов
                i++;
                for (; j < s; j++)
                {
                    tempBuild.buildCost.Add(int.Parse(strings[1 + i + j * 2]),
                        strings[i + j * 2]);
                }
                buildes[index] = tempBuild;
                index++;

                i += (byte)(j * 2);
                tempBuild.RepairFree();
            }
            Debug.Log("endLoadBuildes");
        }
    }
    public static void LoadSpecial(build bld, TextAsset txt)
    {
        string[] strings = txt.text.Split(new char[] { '\n' });
        int a = 0;
        int length = 0;
        int temp = -1;
        if (strings[a].Contains("SV1"))
        {
            a++;
            length = int.Parse(strings[a]);
            bld.buildSpecial = specialSort.specialList(length);
            a++;
            while (true)
            {
                if (strings[a].StartsWith(":"))
                {
                    a++;
                    temp++;
                    continue;
                }
                int lvl = int.Parse(strings[a]);
                a++;
                string descr = strings[a];
                a++;
                bld.buildSpecial[temp].Add(lvl, descr);
                if (a >= strings.Length)
                    break;
            }
        }
    }

    #region RockGetter
    public static RockInfo GetRock(int id)
    {
        return bdRock[id % bdRock.Length];
    }
    public static RockInfo[] GetRock()
    {
        return bdRock;
    }
    #endregion

    #region CharacterGetter
    public static Character CharInfo(int id)
    {
        return bdchar[id % bdchar.Length];
    }
    public static Character CharInfo()
    {
        return bdchar[charSelect];
    }
    #endregion
    #region BuyGetter
    public static Artefact GetArtefact(int id) {  return artefact[id % artefact.Length]; }
    public static Artefact[] GetArtefact() { return artefact; }
    public static void AddArtefact(int id) { artefact[id % artefact.Length].cout++; }
    public static void AddArtefact(int id,int size) { artefact[id % artefact.Length].cout += size; }
    public static int GetArtCout(int id){return artefact[id % artefact.Length].cout;}
    #endregion
    #region CoinsGetter
    public static void AddCoins(ulong n , bool add = true)
    {
        if (n == 0) return;
        if (add)
        {
            moneys += n;
            all_money += n;
        }
        else moneys -= n;
    }
    public static void AddCoins(long n)
    {
        if (n == 0) return;
        if (n > 0)
            AddCoins((ulong)n, true);
        else
            AddCoins((ulong)(n * -1), false);
    }
    public static void SetCoins(ulong n) { moneys = n; }
    public static ulong GetCoins() { return moneys; }
    #endregion
    public static void AddGems(int n)
    {
        gems += n;
    }
    public static void SetGems(int n) { gems = n; }
    public static int GetGems() { return gems; }

    #region buildGetter
    public static build activeBuild = null;
    public static build activeBuildParent = null;

    public static byte rockOpen = 0;
    public static byte rockSel = 0;
    public static build GetBuild(byte id)
    {
        return buildes[id];
    }

    public static build GetBuild(string name)
    {
        if (string.Compare(name, string.Empty) == 0) return null;
        for (int i = 0; i < buildes.Length; i++)
        {
            if (buildes[i].name == name)
                return (buildes[i]);
        }
        return null;
    }
    public static build[] GetBuild()
    {
        return buildes;
    }
    #endregion

    #region Convertor

    public static int CoinToGems(long a)
    {
        if(a < 0)
            return 1;

        float grc = (float)a / (float)coinPerGem[GetBuild("Mine").GetLVL()];
        float tempDelim = 1;
        if((int)grc < 10)
        {
            tempDelim = 1;
        }else if ((int)grc / 1.1f < 30)
        {
            tempDelim = 1.1f;
        }
        else if ((int)grc / 1.2f  < 70)
        {
            tempDelim = 1.2f;
        }else if((int)grc / 1.3f < 200)
        {
            tempDelim = 1.3f;
        }else if ((int)grc / 1.4f < 500)
        {
            tempDelim = 1.4f;
        }
        else
        {
            tempDelim = 1.5f;
        }

        int g = Mathf.CeilToInt(grc / tempDelim);
        while (g > 1 && (long)GemsToCoin(g - 1) >= a)
            g--;
        while ((long)GemsToCoin(g) < a)
            g++;
        return g;
    }

    public static ulong GemsToCoin(int g)
    {
        float tempDelim = 1;
        if (g < 10)
        {
            tempDelim = 1;
        }
        else if (g < 30)
        {
            tempDelim = 1.1f;
        }
        else if (g < 70)
        {
            tempDelim = 1.2f;
        }
        else if (g < 200)
        {
            tempDelim = 1.3f;
        }
        else if (g < 500)
        {
            tempDelim = 1.4f;
        }
        else
        {
            tempDelim = 1.5f;
        }
        return (ulong)((long)coinPerGem[GetBuild("Mine").GetLVL()] * g * tempDelim);
    }

    public static int gemsmaxcoin(int n)
    {
        return coinPerGem[n % gemsLenght()];
    }
    public static int gemsLenght()
    {
        return coinPerGem.Length;
    }
    public static int gemsmaxcoin()
    {
        return coinPerGem[gemsLenght() - 1];
    }

    #endregion
}
