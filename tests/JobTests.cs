/*
 * Plays each game job end to end, from first start and camp building to the cave, saloon, shops,
 * exchange, menu, statistics, tutorial, saving, server sync, notifications, sales, debug panel,
 * log viewer and camp effects. Each fact builds a scene through the shared GameTest base, acts by
 * clicks, key presses, touches and frame runs, then checks GameCore statics, scene objects and
 * PlayerPrefs. Several facts use Reboot and a second Load to show that state survives through
 * saved prefs. The server fact needs local port 11000 and retries while another run still holds
 * it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ClientService;
using UnityEngine;
using Xunit;

// One test per job of the game, driving the scenes that play/ builds.
public class JobTests : GameTest
{
    [Fact]
    public void Start_CreatesSaveShowsLessonThenLoadsLastSave()
    {
        // A fresh start with no prefs: the first load writes SaveVersion 1, turns training on,
        // grants 10 gems and shows the lesson with its start hint.
        Load("Camp");
        Assert.True(GameCore.initialized);
        Assert.Equal(1, PlayerPrefs.GetInt("SaveVersion", -1));
        Assert.Equal("True", PlayerPrefs.GetString("Setting_Trening"));
        Assert.Equal(10, Gems);
        Assert.Equal("Mine", GameCore.GetLangHash("Mine"));
        Assert.True(On("Lesson") && On("HintStart"));
        // With training off and 321 coins saved, the reboot must bring back exactly these values
        // and no lesson.
        Coins = 321; GameCore.Trening = false;
        GameCore.Save();
        Reboot();
        Load("Camp");
        Assert.Equal(321UL, Coins);
        Assert.False(GameCore.Trening);
        Assert.False(On("Lesson"));
    }

    [Fact]
    public void Buildings_BuySkipOpenAndBuySpecial()
    {
        // With 150 coins and the Mill price of 100, buying leaves 50; the one-gem skip then takes
        // gems from 10 to 9.
        Camp(); Coins = 150; Gems = 10;
        Click("Mill");
        Assert.True(On("ShopBuild"));
        Assert.Equal(("Mill", "0", "100"), (Text("ShopBuildName"), Text("ShopBuildLevel"), Text("ShopBuildPrice")));
        Click("BuyButton");
        Assert.Equal(50UL, Coins);
        Assert.False(On("ShopBuild"));
        Assert.True(B("Mill").Up && !B("Mill").TimeIs.Done());
        Click("Mill");
        Assert.True(On("UpBuild"));
        Click("SkipButton");
        Assert.Equal(9, Gems);
        Assert.Equal(1, B("Mill").GetLVL());
        Click("Mill");
        Assert.True(On("ShopInBuild"));
        // The first special shows as off with a price of 300, so buying it from 1000 coins leaves
        // 700 and turns autoClick on.
        Assert.Equal("Off\n300", Text("ShopInBuildSpec1"));
        Coins = 1000;
        Click("Spec1");
        Assert.True(GameCore.autoClick);
        Assert.Equal(700UL, Coins);
        Click("Mine");
        Assert.True(On("MineBuild"));
        // The Mine opens its own window, and its price is shown in the short K form.
        Assert.Equal("5.00K", Text("MineBuildPrice"));
    }

    [Fact]
    public void CampTime_TimerLevelsUpSluicePaysHealthDecays()
    {
        Camp(); Coins = 100;
        // All 100 coins go into the Mill, so any coins seen later come only from the Sluice
        // income.
        B("Sluice").buildSpecial[1].lvl = 3; // 5 coins a second
        Click("Mill"); Click("BuyButton");
        Assert.Equal(0UL, Coins);
        // The build timer is about 10 s: at 9.5 s the level is still 0, and 0.1 s later it is 1.
        // The coin range allows for frame steps in the income.
        Run(9.5f);
        Assert.Equal(0, B("Mill").GetLVL());
        Run(0.6f);
        Assert.Equal(1, B("Mill").GetLVL());
        Assert.InRange(Coins, 45UL, 50UL);
        Assert.True(B("Mill").Health < B("Mill").HealthDay);
        // Dropping health to almost zero costs one frame: the level falls back to 0 and health
        // refills to HealthDay.
        B("Mill").Health = 0.01f;
        Host.RunFrames(1);
        Assert.Equal(0, B("Mill").GetLVL());
        Assert.Equal(B("Mill").HealthDay, B("Mill").Health);
    }

    [Fact]
    public void Cave_TapBreakStarsCoinsNextRockSwitchAndClose()
    {
        Cave();
        // Rock 1 has 100 HP and 10 damage a hit. The touch is one hit and the nine Space presses
        // are the other nine, so the tenth hit breaks it.
        Assert.Equal(("Rock 1.", "100"), (Text("RockName"), Text("RockHP")));
        Host.Touch(Host.ScreenPoint(Go("Rock"))); Host.RunFrames(2);
        Assert.Equal("90", Text("RockHP"));
        var dps = Host.Objects.Single(o => o.name == "DPS(Clone)");
        Assert.True(dps.activeSelf && dps.GetComponent<TMPro.TMP_Text>().text == "10" && On("RockCrack"));
        // The left arrow collider is off on the first rock, so the cave cannot go back past it.
        Assert.False(Go("ArrowLeft").GetComponent<Collider>().enabled);
        for (int i = 0; i < 9; i++) Host.PressKey(KeyCode.Space);
        Host.RunFrames(10);
        // A quick clear earns all three stars and 10 coins. All ten hits count as clicks, and the
        // view moves on to rock 2 with 120 HP.
        Assert.Equal(3, GameCore.GetRock(0).stars);
        Assert.Equal(10UL, Coins);
        Assert.Equal((1UL, 10UL), (GameCore.all_broke_rocks, GameCore.all_click));
        Assert.Equal((1, 1), (GamePlayScript.instance.UE, (int)GameCore.rockSel));
        Assert.Equal(("Rock 2.", "120"), (Text("RockName"), Text("RockHP")));
        Assert.True(On("Dust"));
        // After about 3 s the damage popup, crack and dust are all hidden again.
        Run(3.1f);
        Assert.False(dps.activeSelf || On("RockCrack") || On("Dust"));
        Key(KeyCode.LeftArrow); Key(KeyCode.LeftArrow);
        Assert.Equal(0, GameCore.rockSel);
        Assert.True(On("Star3"));
        Click("ArrowRight");
        Assert.Equal(1, GameCore.rockSel);
        // LoadShift is sent as a message with -1, so it moves the selection back one rock, the
        // same as the left arrow.
        Go("Rock").SendMessage("LoadShift", -1);
        Assert.Equal(0, GameCore.rockSel);
        Click("Close", 12);
        Assert.Equal("Camp", Host.SceneName);
        Assert.Equal(1, GameCore.rockOpen);
        // Both indexes are set past the 200 rocks before the cave loads, so the view must fall
        // back to the first rock.
        Cave(() => GameCore.rockOpen = GameCore.rockSel = 200); // a save past the last rock starts on the first
        Assert.Equal("Rock 1.", Text("RockName"));
    }

    [Fact]
    public void Artefacts_SpendOneForItsTimeThenStatsFallBack()
    {
        // The cave loads with two of artefact 3. Using one spends it and raises damage from 10 to
        // 25 while its effect runs.
        var g = Cave(() => GameCore.AddArtefact(3, 2));
        Assert.Equal("10", Text("DamText"));
        Click("Artefact3");
        Assert.Equal(1, GameCore.GetArtCout(3));
        Assert.Equal("25", Text("DamText"));
        Assert.True(On("ArtEffect"));
        Assert.Equal("Power Pick", Text("ArtText"));
        // A second click while the effect runs keeps the count at 1, so an artefact is not spent
        // twice for one run.
        Click("Artefact3");
        Assert.Equal(1, GameCore.GetArtCout(3));
        Key(KeyCode.Space);
        Assert.Equal("75", Text("RockHP"));
        // The hit at 25 damage took 100 HP to 75. With the run time cut to 0.03 s, damage is back
        // to 10 a few frames later.
        g.ArtefactTimeWork = 0.03f;
        Host.RunFrames(4);
        Assert.Equal("10", Text("DamText"));
        Run(30);
        Assert.False(On("ArtEffect"));
    }

    [Fact]
    public void Saloon_BrowseBuyLevelHeroAndAchievement()
    {
        Camp();
        // The unlocked list is cleared first, so the later Contains check can only pass from this
        // test's upgrade.
        GooglePlayManager.Instance.UnlockedAchievements.Clear();
        Click("ToSaloon", 12);
        Assert.Equal("Saloon", Host.SceneName);
        Assert.Equal(GameCore.GetLangHash("Character_Joe"), Text("CharName"));
        Assert.False(Go("ArrowLeft").GetComponent<Collider>().enabled);
        // Eight right-arrow presses move the selection by exactly one hero, from Joe to Bufalo.
        Key(KeyCode.RightArrow, 8);
        Assert.Equal(1, SaloonMain.charSelect);
        Assert.Equal(GameCore.GetLangHash("Character_Bufalo"), Text("CharName"));
        Assert.Equal(("0 / 600", "Unlock"), (Text("CharPrice"), Text("CharButton")));
        // 600 gems match the unlock price exactly, so unlocking leaves 0 gems and selects hero 1.
        Gems = 600;
        Click("UnlockButton");
        Assert.True(GameCore.CharInfo(1).Unlocked);
        Assert.Equal((0, 1), (Gems, GameCore.CharSelect));
        Assert.False(On("Lock1"));
        // Two coin upgrades at 2.50K each use the 5000 coins exactly. The second one finishes a
        // tier, so the price moves to 30.00K coins or 10 gems.
        Coins = 5000;
        Click("UpgradeButton");
        Assert.Equal("Unlocked 0/6\n2.50K / 2", Text("CharPrice"));
        Click("UpgradeButton");
        Assert.Equal(0UL, Coins);
        Assert.True(On("LevelUpAnim"));
        Assert.Equal("Unlocked 1/6\n30.00K / 10", Text("CharPrice"));
        // Ten gems pay for the gem price of the tier at once, take skillLVL to 2 and unlock the
        // hero's achievement.
        Gems = 10;
        Click("UpgradeGemsButton");
        Assert.Equal((2f, 0), (GameCore.CharInfo(1).skillLVL, Gems));
        Assert.Contains("achievement_bufalo", GooglePlayManager.Instance.UnlockedAchievements);
        Click("ArrowLeft", 8);
        Assert.Equal(0, SaloonMain.charSelect);
    }

    [Fact]
    public void Shops_GemPacksAndArtefacts()
    {
        Camp(); Gems = 5;
        Click("ShopButton");
        Assert.True(On("ShopPage") && !On("ArtPage"));
        Assert.Equal(("20 gems", "0.99 USD"), (Text("Pack1"), Text("Pack1Price")));
        // Pack 1 adds 20 gems to 5 for 25, and the 20 is also counted in all_buy_gems.
        Click("BuyGems1");
        Assert.Equal((25, 20u), (Gems, GameCore.all_buy_gems));
        Click("ArtefactsButton");
        Assert.True(On("ArtPage") && !On("ShopPage"));
        Assert.Equal(("Crit Stone", "40"), (Text("ArtName1"), Text("ArtPrice1")));
        // At 25 gems the 40-gem Crit Stone can't be bought. The window goes back to the gem page
        // and no artefact is added.
        Click("BuyArt1");
        Assert.True(On("ShopPage") && !On("ArtPage"));
        Assert.Equal((25, 0), (Gems, GameCore.GetArtCout(1)));
        Gems = 45;
        // With 45 gems the buy works and leaves 5. The price then shows red, since 5 gems no
        // longer cover 40.
        Click("ArtefactsButton"); Click("BuyArt1");
        Assert.Equal((5, 1, 1u), (Gems, GameCore.GetArtCout(1), GameCore.all_buy_artefacts));
        Assert.Equal(Color.red, Go("ArtPrice1").GetComponent<TextMesh>().color);
    }

    [Fact]
    public void Exchange_SliderConvertsGemsThenCompletesPurchase()
    {
        Camp(); Coins = 40; Gems = 10;
        // A 100-coin Mill with only 40 coins opens the converter instead of failing, and remembers
        // the 60-coin shortfall.
        Click("Mill"); Click("BuyButton");
        Assert.True(On("ConvertGems"));
        Assert.Equal(60, GameCore.TempCountForBuy);
        Assert.Equal("1 gems = 1.00K coins", Text("ConvertResult"));
        // Clicking the slider trigger moves it to 5 gems. Converting gives 40 + 5000 - 100 = 4940
        // coins and 5 gems left, and the Mill build starts.
        Click("sldTrg");
        Assert.Equal("5 gems = 5.00K coins", Text("ConvertResult"));
        Click("ConvertButton");
        Assert.Equal((4940UL, 5), (Coins, Gems));
        Assert.True(B("Mill").Up && !B("Mill").TimeIs.Done());
        Assert.False(On("ConvertGems"));
        // At Mine level 5 a gem is worth 1,470,000 coins, and 500 or more gems add a 1.5 factor:
        // 1500 × 1,470,000 × 1.5 ≈ 3.3075e9.
        B("Mine").buildCost.lvl = 5; // 1,470,000 coins a gem, times 1.5 from 500 gems
        Assert.InRange(GameCore.GemsToCoin(1500), 3.3e9, 3.31e9);
    }

    [Fact]
    public void Menu_TogglesFadeSoundStoreLinkAndDoubleEscapeQuits()
    {
        // The first two seconds let the sound fade up, so the start check sees full volume.
        Camp(); Run(2);
        AudioSource snd = Go("Sound").GetComponent<AudioSource>(), music = Go("Music").GetComponent<AudioSource>();
        Assert.True(!snd.mute && snd.volume > 0.9f && !music.mute);
        Click("MenuButton");
        Assert.True(On("MenuWindow"));
        Assert.Equal("Sound", Text("SoundText"));
        Click("SoundToggle"); Click("MusicToggle"); Click("VibroToggle");
        Assert.False(GameCore.sounds_on || GameCore.music_on || GameCore.vibro_on);
        // Two seconds after the toggles the sources are muted and the sound volume has faded down.
        Run(2);
        Assert.True(snd.mute && music.mute && snd.volume < 0.1f);
        // Console output goes into a StringWriter so the URL and exit prompt can be checked. The
        // finally block puts the old writer back even when an assert fails.
        var old = Console.Out; var sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            Click("RateButton");
            // The first Escape only prints the prompt and leaves Quit false. The second one sets
            // it, and the host quit request follows about half a second later.
            Key(KeyCode.Escape);
            Assert.False(GameCore.Quit);
            Key(KeyCode.Escape);
        }
        finally { Console.SetOut(old); }
        Assert.Contains("[OpenURL] " + GameCore.URL, sw.ToString());
        Assert.Contains("Press back again to exit", sw.ToString());
        Assert.True(GameCore.Quit);
        Run(0.6f);
        Assert.True(Host.QuitRequested);
        // The sound setting has been written out to the prefs file as a tab-separated key and
        // value.
        Assert.Contains("Setting_sounds\tFalse", File.ReadAllText(PrefsFile));
    }

    [Fact]
    public void Statistics_WindowShowsTotals()
    {
        Camp();
        // 90061 s is 86400 + 3600 + 60 + 1, which shows as 1d 1h 1m 1s, and 1234 clicks show in
        // the short form as 1.23K.
        GameCore.all_time_in_game = 90061; GameCore.all_click = 1234; GameCore.all_stars = 7;
        Click("StatsButton");
        Assert.True(On("Statistic"));
        string t = Text("StatText");
        Assert.Contains("Time in game: 1d 1h 1m 1s", t);
        Assert.Contains("Clicks: 1.23K", t);
        Assert.Contains("Stars: 7", t);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Tutorial_CampLessonStepsToTheEnd(bool exchange)
    {
        // With 40 coins the Mill buy goes through the exchange, and with 100 it is paid directly.
        // Both paths must reach the same tutorial steps.
        Load("Camp"); Coins = exchange ? 40UL : 100UL;
        Assert.True(On("HintStart") && !On("TutBuyMillHint"));
        Click("Mill");
        Assert.True(On("TutBuyMillHint") && !On("HintStart"));
        Click("BuyButton");
        if (exchange) Click("ConvertButton");
        Assert.False(On("TutBuyMill"));
        Assert.True(On("TutWaitMillHint"));
        // A nearly finished timer lets the Mill complete within a few frames, which moves the
        // lesson on to the specials hint.
        B("Mill").TimeIs.timer = 0.05f;
        Host.RunFrames(5);
        Assert.True(On("TutMillSpecsHint") && !On("TutWaitMill"));
        Click("Mill"); Click("WindowBack");
        Assert.False(On("ShopInBuild"));
        Assert.False(GameCore.Trening);
        Assert.True(On("LessonClose"));
        // Finishing the lesson records all three Mill events in the tutorial memory and turns
        // training off.
        Assert.True(new[] { "Event_ShopBuild_Mill", "BuildBuy_Mill", "BuildUp_Mill" }.All(TutorialMemory.TutMemoryComplite.ContainsKey));
        Click("LessonClose");
        Assert.False(On("Lesson"));
    }

    [Fact]
    public void SaveLoad_OnFocusLossAndGain()
    {
        Camp(); Coins = 777;
        // Losing focus writes the prefs file. Coins are then zeroed in memory, and regaining focus
        // must load 777 back.
        Host.Focus(false);
        Assert.Contains("player_money\t777", File.ReadAllText(PrefsFile));
        Coins = 0;
        Host.Focus(true);
        Assert.Equal(777UL, Coins);
    }

    [Fact]
    public void ServerSync_SaveComesBackAfterRestartAndSalePricesShow()
    {
        // A fresh account id per run keeps saves from other runs out of this one. The saves file
        // sits next to the prefs file and is deleted at the end.
        string saves = PrefsFile + ".saves", id = "t" + Guid.NewGuid().ToString("N"); // the client's port is fixed: 11000
        GameServer Serve(int sale, params string[] prices)
        {
            // Start throws a SocketException while the fixed port is still taken. The loop waits
            // 100 ms and tries again, and after 50 tries the exception is no longer caught.
            var s = new GameServer(11000, saves, sale, prices);
            for (int i = 0; ; i++)
                try { s.Start(); return s; }
                catch (System.Net.Sockets.SocketException) when (i < 50) { Thread.Sleep(100); } // another run's server
        }
        void Account()
        {
            NoLesson();
            // The server address and account keys are set after NoLesson and before Load, so the
            // scene logs in to the local server.
            PlayerPrefs.SetString("Server", "127.0.0.1"); PlayerPrefs.SetString("U", id); PlayerPrefs.SetString("I", "pw");
        }
        // The server starts with a sale and one price record. The shop shows pack 1 at 0.49 USD
        // with 50 in its sale percent, while pack 2 keeps 4.99 USD and has no sale mark.
        var srv = Serve(3, "0.99:0.49:50");
        try
        {
            Reboot(); Account(); Load("Camp");
            Assert.True(GameCore.SaleTime && On("SaleShop"));
            Assert.StartsWith("02:", Text("SaleTime"));
            Click("ShopButton");
            Assert.Equal(("0.49 USD", "50", "4.99 USD"), (Text("Pack1Price"), Text("Sale1Percent"), Text("Pack2Price")));
            Assert.True(On("Sale1") && !On("Sale2"));
            Coins = 4321; GameCore.all_time_in_cave = 123.456;
            // Losing focus sends the save to the server. The second server has no sale, and prefs
            // are wiped, so the values after reload can only come from the server copy.
            Host.Focus(false);
            srv.Stop();
            srv = Serve(0);
            PlayerPrefs.DeleteAll(); Reboot(); Account(); Load("Camp");
            Assert.Equal((4321UL, 123.456), (Coins, GameCore.all_time_in_cave));
        }
        finally { srv.Stop(); File.Delete(saves); }
        // A read that ends inside the next message keeps its start; after a drop the client connects again.
        var raw = new TcpListener(System.Net.IPAddress.Loopback, 11000);
        for (int i = 0; ; i++)
            try { raw.Start(); break; }
            catch (SocketException) when (i < 50) { Thread.Sleep(100); }
        try
        {
            Assert.True(Client.Connect("127.0.0.1"));
            var peer = raw.AcceptTcpClient();
            // UTF-16 gives two bytes a character. The first 13 bytes cover "WAU\r" (8 bytes), then
            // "Ge" and half of "t", so the read ends in the middle of a character.
            byte[] b = System.Text.Encoding.Unicode.GetBytes("WAU\rGetData\r");
            peer.GetStream().Write(b, 0, 13);
            // The client must return the complete first message and keep the partial bytes, so the
            // second write completes "GetData".
            Assert.Equal("WAU", Client.TakeMess());
            peer.GetStream().Write(b, 13, b.Length - 13);
            Assert.Equal("GetData", Client.TakeMess());
            // Linger on with a zero timeout makes Close reset the connection. Sends then fail
            // until Status reports false, for at most 20 tries 50 ms apart, and a new Connect must
            // still work.
            peer.Client.LingerState = new LingerOption(true, 0);
            peer.Close();
            for (int i = 0; i < 20 && Client.Status(); i++) { Client.SendMess("1"); Thread.Sleep(50); }
            Assert.True(Client.Connect("127.0.0.1"));
            Client.Close();
        }
        finally { raw.Stop(); }
    }

    [Fact]
    public void Notifications_ScheduledOnSaveRestoredOnLoadLoggedWhenDue()
    {
        Camp(); Coins = 100;
        Click("Mill"); Click("BuyButton");
        // With the Mill due in 1.5 s, saving on focus loss stores its note with the repeating flag
        // False next to the Mine repair note.
        B("Mill").TimeIs.timer = 1.5f;
        Host.Focus(false);
        string n = PlayerPrefs.GetString("Notifications");
        Assert.Contains("|Mill is built!|False", n);
        Assert.Contains("Mine needs a repair!", n);
        Reboot();
        Load("Camp");
        // Loading takes the stored notes back and clears the key. The Mill note is polled for up
        // to 4 s, and the repair note must stay unlogged because it is not due.
        Assert.Equal("", PlayerPrefs.GetString("Notifications"));
        for (int i = 0; i < 40 && !Logged("\nMill is built!"); i++) { Thread.Sleep(100); Host.RunFrames(1); }
        Assert.True(Logged("\nMill is built!"));
        Assert.False(Logged("Mine needs a repair!"));
        // A repeating one is kept and never logged as due; a '?' in the text stays in its record.
        var ln = typeof(GameCore).Assembly.GetType("LocalNotification");
        ln.GetMethod("SendRepeatingNotification").Invoke(null, new object[] { 90, 0L, 60L, "Daily", "Every day", new Color32(0, 0, 0, 255), true, true, true, "" });
        Host.RunFrames(3);
        ln.GetMethod("SaveNotification").Invoke(null, null);
        Assert.Contains("|Every day|True", PlayerPrefs.GetString("Notifications"));
        Assert.False(Logged("\nEvery day"));
        // A record built by hand, due in 3 s, has '?' in both texts. Regaining focus loads it, and
        // its title and body are logged on two lines.
        PlayerPrefs.SetString("Notifications", "7|" + DateTime.Now.AddSeconds(3) + "|Ready?|Come back?|False");
        Host.Focus(true);
        for (int i = 0; i < 40 && !Logged("Ready?\nCome back?"); i++) { Thread.Sleep(100); Host.RunFrames(1); }
        Assert.True(Logged("Ready?\nCome back?"));
    }

    [Fact]
    public void SaleCountdown_ShownWhileSaleRunsAndEnds()
    {
        Camp();
        Assert.False(On("SaleShop"));
        GameCore.SaleTime = true;
        // An end 2 days, 3 h, 30 min and 30 s away shows as 02:03:30, so the seconds are not
        // shown.
        GameCore.SaleEndDate = DateTime.Now.AddDays(2).AddHours(3).AddMinutes(30).AddSeconds(30);
        Host.RunFrames(1);
        Assert.True(On("SaleShop"));
        Assert.Equal("02:03:30", Text("SaleTime"));
        Click("SaleShop");
        Assert.True(On("ShopGems"));
        // An end date in the past turns the sale off and hides the sale button within two frames.
        GameCore.SaleEndDate = DateTime.Now.AddMinutes(-2);
        Host.RunFrames(2);
        Assert.False(GameCore.SaleTime || On("SaleShop"));
    }

    [Fact]
    public void DebugPanel_MenuKeyAddsGemsCoinsAndExportsRocks()
    {
        Camp(); Gems = 0;
        // Three Menu key presses open the panel and write file.csv: a header and one line for each
        // of the 200 rocks, 201 lines in all.
        Key(KeyCode.Menu, 3);
        Assert.True(On("DebugPanel"));
        string[] csv = File.ReadAllLines("file.csv");
        Assert.Equal(201, csv.Length);
        // Rock 1's line holds its name, its 100 HP and the other values, separated by semicolons.
        Assert.Equal("Rock 1;100;0;10;1", csv[1]);
        Click("AddGemsButton"); Click("AddCoinButton");
        Assert.Equal((100, 5000UL), (Gems, Coins));
        Click("DebugClose");
        Assert.False(On("DebugPanel"));
    }

    [Fact]
    public void LogViewer_ShowButtonAddsTheLogDrawing()
    {
        Camp();
        // Before the Show button is pressed only that button is drawn. After it, log lines such as
        // Engine Init appear, and a focus-loss save adds a Save line.
        Assert.Contains("Show", Host.GuiLabels);
        Host.PressGuiButton("Show"); Host.RunFrames(2);
        Assert.DoesNotContain("Show", Host.GuiLabels);
        Assert.Contains("Engine Init", Host.GuiLabels);
        Host.Focus(false); Host.RunFrames(1);
        Assert.Contains("Save", Host.GuiLabels);
    }

    [Fact]
    public void Feedback_CampComponentsReact()
    {
        Camp(); Coins = 100;
        var ramp = Go("RampSpike").GetComponent<SpriteRenderer>();
        Sprite water = Go("SluiceWater").GetComponent<SpriteRenderer>().sprite;
        Assert.False(ramp.enabled);
        Assert.Equal("Cave", Text("ToCaveLabel"));
        // The wheel angle is read before one second of run and after it, so the check covers its
        // turning speed of 100 degrees a second.
        float wheel = Go("MillWheel").transform.eulerAngles.y;
        Run(1);
        Assert.Equal(100f, Go("MillWheel").transform.eulerAngles.y - wheel, 2);
        var smoke = Go("SmithySmoke").GetComponent<ParticleRenderer>();
        Assert.Equal((1, 5), (smoke.sortingLayerID, smoke.sortingOrder));
        Assert.NotEqual(water, Go("SluiceWater").GetComponent<SpriteRenderer>().sprite);
        Assert.NotEqual(1f, Go("Bubble").transform.localScale.x);
        Assert.Equal(GameCore.AspectCamY, Go("TopBar").transform.localScale.y, 4);
        // Clicking the Mill scales it, so its x scale is no longer 1. The scale returns to 1 after
        // the build finishes and the wait of 3 s.
        Click("Mill", 2);
        Assert.NotEqual(1f, Go("Mill").transform.localScale.x);
        Click("BuyButton", 2);
        Assert.Equal("0:10", Text("MillTimer"));
        Click("Mine", 2);
        Assert.True(Go("Mine").GetComponent<shift>().isplay);
        // The timer is almost done, so in 3 s the build ends, the timer text empties and the ramp
        // sprite turns on.
        B("Mill").TimeIs.timer = 0.01f;
        Run(3);
        Assert.Equal(("", true), (Text("MillTimer"), ramp.enabled));
        Assert.Equal(1f, Go("Mill").transform.localScale.x, 2);
    }
}
