/*
 * Checks the game rules one at a time: star and coin pay by clear time, auto hits, pity drops and
 * cooldowns, artefacts, armour and crit spots, hero prices and tiers, the coin–gem exchange,
 * repairs, build state strings, save conversion, time away and time travel. Most tests set
 * building special levels or GameCore fields inside the Cave or Camp setup, then press keys or run
 * time and compare exact numbers. Private counters on the play object are read through Priv.
 * Several tests save, Reboot and load again to show what the prefs round trip keeps and what it
 * changes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests : GameTest
{
    /// <summary>
    /// Presses Space n times, then runs n + 1 frames, so every press has a frame to land before the
    /// next assert.
    /// </summary>
    static void Hits(int n) { for (int i = 0; i < n; i++) Host.PressKey(KeyCode.Space); Host.RunFrames(n + 1); }

    [Theory]
    [InlineData(0f, 3, 10)]
    [InlineData(1.5f, 2, 8)]
    [InlineData(3.5f, 1, 5)]
    [InlineData(6f, 0, 5)]
    public void Stars_AndCoins_ByClearTime(float wait, int stars, int coins)
    {
        // Nine hits leave 10 HP. The wait then decides the stars for the last hit: 0 s gives 3
        // stars and 10 coins, 1.5 s gives 2 and 8, 3.5 s gives 1 and 5, and 6 s gives 0 and still
        // 5.
        Cave(); // rock 0: 100 HP, 10 a hit, so StarsTime = 10 s / 8
        Hits(9);
        Run(wait);
        Key(KeyCode.Space);
        Assert.Equal(stars, GameCore.GetRock(0).stars);
        Assert.Equal(stars, GameCore.all_stars);
        Assert.Equal((ulong)coins, Coins);
        // Only a three-star clear moves the selection on to rock 1. The number of open rocks goes
        // to 1 for any clear.
        Assert.Equal(stars == 3 ? 1 : 0, GameCore.rockSel);
        Assert.Equal(1, GamePlayScript.instance.UE);
    }

    [Fact]
    public void AutoHits_KillByMillAlonePaysQuarterNoStarsNoDrops()
    {
        var g = Cave(() =>
        {
            // Mill specials 0, 1 and 2 are set to on, 100% and 150 a minute, and Smithy special 0
            // is raised. Both drop cooldowns are zeroed, so only the missing drops prove that auto
            // kills don't count for them.
            var m = B("Mill");
            m.buildSpecial[0].lvl = 1; m.buildSpecial[1].lvl = 7; m.buildSpecial[2].lvl = 7; // on, 100%, 150 a minute
            B("Smithy").buildSpecial[0].lvl = 2;
            GameCore.gemsTime = GameCore.artTime = 0;
        });
        // Auto damage shows as 30. After 0.5 s the rock is at 70, and the popup is yellow so auto
        // hits can be told apart from taps.
        Assert.Equal("30", Text("AutoText"));
        Run(0.5f);
        Assert.Equal("70", Text("RockHP"));
        Assert.Contains(Host.Objects, o => o.name == "DPS(Clone)" && o.activeSelf && o.GetComponent<TMPro.TMP_Text>().color == Color.yellow);
        Run(1.2f);
        // A rock broken only by auto hits pays 3 coins. It adds no stars, no clicks and no gems,
        // and leaves both private drop counters at 0.
        Assert.Equal(1UL, GameCore.all_broke_rocks);
        Assert.Equal(3UL, Coins);
        Assert.Equal((0, 0UL, 0), (GameCore.GetRock(0).stars, GameCore.all_click, Gems));
        Assert.Equal((0, 0), (Priv<int>(g, "brokeForGems"), Priv<int>(g, "brokeForArt")));
        Assert.Equal((1, 0), (g.UE, (int)GameCore.rockSel));
    }

    [Theory]
    [InlineData(true, 100)]
    [InlineData(false, 200)]
    public void Drops_PityCountForcesADropOnceTheCooldownEnds(bool gems, int pity)
    {
        // Smithy level 5 breaks rock 0 in one hit, so each Space press is one broken rock. Gems
        // force a drop after 100 rocks and artefacts after 200.
        var g = Cave(() => { B("Smithy").buildSpecial[0].lvl = 5; GameCore.rockOpen = 1; }); // one hit breaks rock 0
        string counter = gems ? "brokeForGems" : "brokeForArt";
        int Got() => gems ? Gems : GameCore.GetArtefact().Sum(a => a.cout);
        // After pity - 1 hits the cooldown is cleared. Hit number pity only brings the counter to
        // pity with nothing dropped yet.
        Hits(pity - 1);
        if (gems) GameCore.gemsTime = 0; else GameCore.artTime = 0;
        Key(KeyCode.Space);
        Assert.Equal((pity, 0), (Priv<int>(g, counter), Got()));
        // The next hit gives the forced drop and resets the counter to 0. Its cooldown becomes
        // about 60 s, and all_artefacts counts only artefact drops.
        Key(KeyCode.Space);
        Assert.Equal((0, 1), (Priv<int>(g, counter), Got()));
        Assert.InRange(gems ? GameCore.gemsTime : GameCore.artTime, 59f, 60f);
        Assert.True(On(gems ? "GemsDrop" : "ArtDrop"));
        Assert.Equal(gems ? 0u : 1u, GameCore.all_artefacts);
        // While the cooldown runs, pity + 1 more hits only raise the counter, and the drop count
        // stays at 1.
        Hits(pity + 1); // the cooldown holds back even a forced drop
        Assert.Equal((pity + 1, 1), (Priv<int>(g, counter), Got()));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void Artefacts_CritStoneShowsSpotsAtOnce_AutoHammerHitsWithoutTheMill(int id)
    {
        // Artefact 1 shows a crit spot at once. Artefact 2 shows auto damage 2 and in one second
        // takes the rock from 100 to 94 with no Mill. Neither adds clicks.
        Cave(() => GameCore.AddArtefact(id));
        Click("Artefact" + id);
        Assert.Equal(id == 1, On("CritSpot"));
        Run(1);
        if (id == 2) Assert.Equal("2", Text("AutoText"));
        Assert.Equal(id == 2 ? "94" : "100", Text("RockHP"));
        Assert.Equal(0UL, GameCore.all_click);
    }

    [Fact]
    public void Armour_BlocksWeakHitsAndTheCritSpotPiercesIt()
    {
        // Rock 10 has armour 10. A Space hit at the start damage of 10 leaves HP as it was and is
        // not counted as a click.
        var r = GameCore.GetRock(10);
        // Smithy special 2 at level 6 brings a crit spot every 4 s. The loop waits for it for up
        // to 300 frames.
        Cave(() => { GameCore.rockOpen = GameCore.rockSel = 10; B("Smithy").buildSpecial[2].lvl = 6; }); // a spot every 4 s
        Assert.Equal(("10", r.HP.ToString()), (Text("RockArmor"), Text("RockHP")));
        Key(KeyCode.Space);
        Assert.Equal(r.HP.ToString(), Text("RockHP"));
        Assert.Equal(0UL, GameCore.all_click);
        for (int i = 0; i < 300 && !On("CritSpot"); i++) Host.RunFrames(1);
        // A hit on the spot goes through the armour: HP falls by 10, it counts as one click, the
        // spot closes and the flash plays.
        Click("CritSpot");
        Assert.Equal((r.HP - 10).ToString(), Text("RockHP"));
        Assert.Equal(1UL, GameCore.all_click);
        Assert.False(On("CritSpot"));
        Assert.True(Go("CritFlash").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void Hero_BuyNeedsBothCoinAndGemPrice()
    {
        NoLesson(); Load("Saloon");
        Key(KeyCode.RightArrow, 8);
        var c = GameCore.CharInfo(1);
        // The coin price is cut to 1000 so that both prices can be tested at their edges.
        c.cost = 1000;
        Coins = 999; Gems = 600;
        // 999 coins with 600 gems opens the gem shop, and 1000 coins with 599 gems keeps the hero
        // locked. Only 1000 coins with 600 gems unlocks it and uses up both.
        Click("UnlockButton");
        Assert.True(On("ShopGems"));
        Coins = 1000; Gems = 599;
        Click("UnlockButton");
        Assert.False(c.Unlocked);
        Gems = 600;
        Click("UnlockButton");
        Assert.True(c.Unlocked);
        Assert.Equal((0UL, 0, 1), (Coins, Gems, GameCore.CharSelect));
    }

    [Fact]
    public void Hero_TiersByClicksOrGems_LerpedGemPrice_UpToMax()
    {
        // The prefs unlock the second hero and select index 1 before the saloon loads, so upgrades
        // start from tier 0 with no unlock step.
        NoLesson(); PlayerPrefs.SetString("character_2", "True"); PlayerPrefs.SetString("Setting_charSelect", "1");
        Load("Saloon");
        var c = GameCore.CharInfo(1);
        Assert.Equal(1, SaloonMain.charSelect);
        Coins = 4999;
        // 4999 coins pay one 2500 step, leaving 2499 and skillLVL 0.5. The next step is short of
        // coins and opens the converter.
        Click("UpgradeButton");
        Assert.Equal((0.5f, 2499UL, 2), (c.skillLVL, Coins, c.gemscost));
        Click("UpgradeButton");
        Assert.True(On("ConvertGems"));
        // The gem price for finishing a tier is 2, so 1 gem opens the shop and 2 gems finish the
        // tier. The next tier costs 30000 a step or 10 gems.
        Gems = 1;
        Click("UpgradeGemsButton");
        Assert.True(On("ShopGems"));
        Assert.Equal(0.5f, c.skillLVL);
        Gems = 2;
        Click("UpgradeGemsButton");
        Assert.Equal((1f, 0, 30000, 10), (c.skillLVL, Gems, c.Moneycost, c.gemscost));
        // Four coin steps at 30000 use 120000 coins and reach skillLVL 2, and the gem price
        // becomes 25.
        Coins = 4 * 30000UL;
        for (int i = 0; i < 4; i++) Click("UpgradeButton");
        Assert.Equal((2f, 0UL, 25), (c.skillLVL, Coins, c.gemscost));
        // 155 gems pay exactly for three gem tiers, from skillLVL 2 to 5.
        Gems = 155;
        for (int i = 0; i < 3; i++) Click("UpgradeGemsButton");
        Assert.Equal((5f, 0), (c.skillLVL, Gems));
        // Sixteen steps at 4898375 coins each reach the top. The button then reads Max, and artdam
        // equals the base stat plus the stat of skill 5.
        Coins = 16 * 4898375UL;
        for (int i = 0; i < 16; i++) Click("UpgradeButton");
        Assert.True(c.MaxLVL);
        Assert.Equal((0UL, "Max"), (Coins, Text("CharButton")));
        Assert.Equal(c.charstatsDef[3] + c.skills[5].charstatsSkill[3], c.artdam);
        Coins = 1000000;
        // A click at the top raises skillLVL to 6 but spends no coins.
        Click("UpgradeButton");
        Assert.Equal((6f, 1000000UL), (c.skillLVL, Coins));
    }

    [Theory]
    [InlineData(-5L, 1, 1000UL)]
    [InlineData(9999L, 10, 11000UL)]
    [InlineData(32999L, 30, 36000UL)]
    [InlineData(33000L, 30, 36000UL)]
    [InlineData(213200L, 165, 214499UL)]
    [InlineData(36000L, 30, 36000UL)]
    [InlineData(91000L, 70, 91000UL)]
    [InlineData(94900L, 73, 94900UL)]
    [InlineData(280000L, 200, 280000UL)]
    [InlineData(750000L, 500, 750000UL)]
    public void Exchange_CoinAndGemBands(long coins, int gems, ulong back)
    {
        Camp();
        // Each row gives a coin amount and the gems it converts to. Converting those gems back
        // gives at least that many coins, so a shortfall is always covered; -5 coins still costs 1
        // gem.
        Assert.Equal(gems, GameCore.CoinToGems(coins));
        Assert.Equal(back, GameCore.GemsToCoin(gems));
        Assert.True((long)back >= coins);
    }

    [Fact]
    public void Exchange_TransAddsCoinsAndCompletesASpecialPurchase()
    {
        Camp(); Gems = 0;
        // Trans spends GemsLog gems for TransLog coins. It fails with 0 gems. With 5 gems it
        // leaves 2, adds 3000 coins and zeroes both logs, so it fails again right after.
        GameCore.GemsLog = 3; GameCore.TransLog = 3000;
        Assert.False(GameCore.Buy(EnumBuy.Trans));
        Gems = 5;
        Assert.True(GameCore.Buy(EnumBuy.Trans));
        Assert.Equal((3000UL, 2, 0, 0UL), (Coins, Gems, GameCore.GemsLog, GameCore.TransLog));
        Assert.False(GameCore.Buy(EnumBuy.Trans));
        // With 100 coins, the 300-coin special records a 200 shortfall and Special1 as the
        // purchase to finish. Converting one gem leaves 100 + 1000 - 300 = 800 coins and turns
        // autoClick on.
        B("Mill").buildCost.lvl = 1; Coins = 100;
        Click("Mill"); Click("Spec1");
        Assert.True(On("ConvertGems"));
        Assert.Equal((200L, EnumBuy.Special1), (GameCore.TempCountForBuy, GameCore.LastBuyNocComplite));
        Click("ConvertButton");
        Assert.True(GameCore.autoClick);
        Assert.Equal((800UL, 1), (Coins, Gems));
    }

    [Fact]
    public void SaveLoad_RoundTripThroughPrefs()
    {
        Camp();
        Coins = 123456; Gems = 77; GameCore.all_click = 42; GameCore.all_stars = 5; GameCore.all_time_in_cave = 12.5;
        GameCore.sounds_on = GameCore.vibro_on = false; GameCore.maxCLKSpd = 0.25f; GameCore.achivStr = "ab";
        var bill = GameCore.CharInfo(2); bill.Unlocked = true; bill.skillLVL = 2.5f; GameCore.CharSelect = 2;
        GameCore.AddArtefact(2, 4);
        var mill = B("Mill"); mill.buildCost.lvl = 1; mill.buildSpecial[1].lvl = 3; mill.Health = 50000;
        GameCore.rockOpen = 7; GameCore.rockSel = 5; GameCore.GetRock(3).stars = 2;
        GameCore.Save();
        Reboot();
        // The values set before Save must all come back after Reboot. The Mill health range allows
        // for the decay while the scene reloads.
        Camp();
        Assert.Equal((123456UL, 77, 42UL, 5, 12.5), (Coins, Gems, GameCore.all_click, GameCore.all_stars, GameCore.all_time_in_cave));
        Assert.Equal((false, true, false, 0.25f, "ab"), (GameCore.sounds_on, GameCore.music_on, GameCore.vibro_on, GameCore.maxCLKSpd, GameCore.achivStr));
        bill = GameCore.CharInfo(2);
        Assert.Equal((true, 2.5f, 2, 2), (bill.Unlocked, bill.skillLVL, (int)bill.skillThisLVL, GameCore.CharSelect));
        Assert.Equal(4, GameCore.GetArtCout(2));
        mill = B("Mill");
        Assert.Equal((1, 3), (mill.GetLVL(), mill.buildSpecial[1].lvl));
        Assert.InRange(mill.Health, 49998f, 50000f);
        Assert.Equal((7, 5, 2), ((int)GameCore.rockOpen, (int)GameCore.rockSel, (int)GameCore.GetRock(3).stars));
    }

    [Fact]
    public void Load_AppliesTimeAway()
    {
        Camp();
        B("Sluice").buildSpecial[1].lvl = 1; // 1 coin a second
        var mill = B("Mill"); mill.buildCost.lvl = 1; mill.Up = true; mill.TimeIs.UpTime(100);
        B("Smithy").buildCost.lvl = 1;
        var sl = B("Sluice"); sl.buildCost.lvl = 1; sl.Health = 1000;
        GameCore.Save();
        // LastData is moved back one hour after saving, so the load applies 3600 s away. Coins
        // grow by about 3600 at 1 coin a second.
        PlayerPrefs.SetString("LastData", DateTime.Now.AddHours(-1).ToString());
        PlayerPrefs.Save();
        Reboot();
        Camp();
        // The Mill's 100 s timer ends while away and it reaches level 2. The Smithy loses about an
        // hour of health, and the Sluice, with only 1000 health, drops to level 0 and refills.
        Assert.Equal(2, B("Mill").GetLVL());
        Assert.InRange(B("Mill").Health, 86399f, 86400f);
        Assert.True(B("Mill").TimeIs.Done());
        Assert.InRange(B("Smithy").Health, 82795f, 82801f);
        Assert.Equal(0, B("Sluice").GetLVL());
        Assert.InRange(B("Sluice").Health, 86399f, 86400f);
        Assert.InRange(Coins, 3599UL, 3602UL);
    }

    [Fact]
    public void LoadConvert_OldSaveKeysBecomeTheNewSave()
    {
        // Each old key maps to a field of the new save. After the load the old keys are gone,
        // SaveVersion is 1 and each building is stored in the new form, starting with "B:".
        foreach (var (k, v) in new[] { ("wastraining", 1), ("Шахта", 3), ("Дробилка_BUYED", 1), ("autoClickActive", 1), ("autoClickDamageLevel", 2),
            ("autoClickSpeedLevel", 1), ("lastSecond_Дробилка", 5), ("Плавильня_BUYED", 2), ("damageLevel", 3), ("gems", 42),
            ("МУДРЫЙ БИЗОН", 1), ("clickLevel", 77), ("brStones", 9) })
            PlayerPrefs.SetInt(k, v);
        PlayerPrefs.SetString("coin", "5000");
        Load("Camp");
        Assert.False(GameCore.Trening || On("Lesson"));
        Assert.Equal((3, 1, 2), (B("Mine").GetLVL(), B("Mill").GetLVL(), B("Smithy").GetLVL()));
        Assert.True(B("Mill").Up);
        Assert.InRange(B("Mill").TimeIs.timer, 43f, 45f);
        Assert.Equal((true, 0.2f, 40f, 50), (GameCore.autoClick, GameCore.autoDam, GameCore.autoSpd, GameCore.damagePower));
        Assert.Equal((5000UL, 42, 77UL, 9UL), (Coins, Gems, GameCore.all_click, GameCore.all_broke_rocks));
        Assert.True(GameCore.CharInfo(1).Unlocked);
        Assert.False(PlayerPrefs.HasKey("coin") || PlayerPrefs.HasKey("wastraining"));
        Assert.Equal(1, PlayerPrefs.GetInt("SaveVersion"));
        Assert.StartsWith("B:", PlayerPrefs.GetString("Build_Mill"));
    }

    [Theory]
    [InlineData(0.5, false)]
    [InlineData(48, true)]
    public void TimeTravel_LastSaveInTheFutureOpensMainMenu(double hours, bool travel)
    {
        // The save is reloaded with LastData moved forward. Half an hour ahead is accepted and
        // keeps the 500 coins. 48 hours ahead sets TimeTravel, logs it, stores it in prefs, opens
        // MainMenu and zeroes coins.
        Camp(); B("Sluice").buildSpecial[1].lvl = 1; GameCore.Save(); Reboot(); // 1 coin a second
        PlayerPrefs.SetString("LastData", DateTime.Now.AddHours(hours).ToString());
        PlayerPrefs.SetString("player_money", "500");
        Host.LoadScene("Camp"); Host.RunFrames(1);
        Assert.Equal(travel, GameCore.TimeTravel);
        Assert.Equal(travel ? "MainMenu" : "Camp", Host.SceneName);
        Assert.Equal(travel, Logged("DETECTED TIME TRAVEL!!!"));
        Assert.Equal(travel ? "True" : "", PlayerPrefs.GetString("TimeTravel"));
        Assert.Equal(travel ? 0UL : 500UL, Coins);
    }

    [Fact]
    public void Init_LoadsBuildingsSpecialsRocksAndHeroes()
    {
        Camp();
        // The buildings load in a fixed order. The first three have the Mine as parent, and the
        // Mine has no parent and no specials.
        Assert.Equal(new[] { "Mill", "Smithy", "Sluice", "Mine" }, GameCore.GetBuild().Select(b => b.name));
        Assert.All(GameCore.GetBuild().Take(3), b => Assert.Same(B("Mine"), b.ParentBuild));
        Assert.Null(B("Mine").ParentBuild);
        Assert.Empty(B("Mine").buildSpecial);
        Assert.Equal((1, 0, 100, "10"), (B("Mine").GetLVL(), B("Mill").GetLVL(), B("Mill").GetBuildCost(), B("Mill").buildCost.values[0]));
        Assert.Equal((false, 30f, 0.1f), (GameCore.autoClick, GameCore.autoSpd, GameCore.autoDam));
        Assert.Equal((2f, 5f, 10), (GameCore.critDam, GameCore.critTime, GameCore.damagePower));
        Assert.Equal((1f, 0.5f, 0), (GameCore.SluiceGems, GameCore.SluiceArtefact, GameCore.SluiceProfCoins));
        Assert.Equal((200, 200), (GameCore.GetRock().Length, GameCore.rockCout));
        Assert.Equal("Rock 200.", GameCore.GetRock(199).Name);
        Assert.Equal(5, GameCore.CharLeight);
        Assert.Equal(GameCore.GetLangHash("Character_Mechanik"), GameCore.CharInfo(4).Name);
        Assert.True(GameCore.CharInfo(0).Unlocked && !GameCore.CharInfo(1).Unlocked);
        // autoClick and SluiceProfCoins follow special levels as soon as they change: Mill special
        // 0 at 1 turns auto on, and Sluice level 3 gives 5.
        B("Mill").buildSpecial[0].lvl = 1; B("Sluice").buildSpecial[1].lvl = 3;
        Assert.Equal((true, 5), (GameCore.autoClick, GameCore.SluiceProfCoins));
    }

    [Fact]
    public void Build_LevelsUpOnlyAtTimerEnd_ChildNeverPassesParent()
    {
        Camp(); Coins = 10000; Gems = 0;
        // The artefacts page is opened and closed first. A skip with no gems must still open the
        // gem shop on its first page.
        Click("ArtefactsButton"); Click("BackButton");
        Click("Mill"); Click("BuyButton");
        Click("Mill"); Click("SkipButton");
        Assert.True(On("ShopGems") && On("ShopPage"));
        // A 0.1 s timer is still running after 4 frames and done after 6, so the level changes
        // only when the timer ends.
        B("Mill").TimeIs.timer = 0.1f;
        Host.RunFrames(4);
        Assert.Equal(0, B("Mill").GetLVL());
        Host.RunFrames(2);
        Assert.Equal(1, B("Mill").GetLVL());
        // The Mill at level 1 equals the Mine's level, so the level-up and every build buy check
        // fail. After the Mine goes to 2 the level-up costs 2000.
        Click("Mill"); Click("LevelUpButton");
        Assert.Equal(9900UL, Coins);
        Assert.True(B("Mill").TimeIs.Done());
        Assert.Equal((false, 0, false), (GameCore.CanBuy(EnumBuy.Build), GameCore.GetBuy(EnumBuy.Build), GameCore.Buy(EnumBuy.Build)));
        B("Mine").buildCost.lvl = 2;
        Click("LevelUpButton");
        Assert.Equal(7900UL, Coins);
        Click("Mill");
        // The 5-minute build shows a skip price of 4 gems, and skipping takes gems from 5 to 1 and
        // ends the timer.
        Assert.Equal("00:05:00  4", Text("UpBuildTime")); // a gem per started 90 s, plus one
        Gems = 5;
        Click("SkipButton");
        Assert.Equal(1, Gems);
        Assert.True(B("Mill").TimeIs.Done());
    }

    [Fact]
    public void Build_RepairUnder70Percent_ViaExchange_OrGemShop()
    {
        Camp();
        var mill = B("Mill"); mill.buildCost.lvl = 1;
        // Half of HealthDay plus one is under 70%, so the level-up button repairs for 50 coins,
        // taking 60 to 10.
        void Half() => mill.Health = mill.HealthDay * 0.5f + 1;
        Half(); Coins = 60; Gems = 10;
        Click("Mill");
        Assert.Equal("50", Text("ShopInBuildPrice"));
        Click("LevelUpButton");
        Assert.Equal((10UL, 1), (Coins, mill.GetLVL()));
        Assert.True(mill.HPScale > 0.99f);
        // At 75% health the repair is not offered: the button and Buy both do nothing and coins
        // stay at 100.
        mill.Health = mill.HealthDay * 0.75f; Coins = 100;
        Click("LevelUpButton");
        Assert.False(GameCore.Buy(EnumBuy.Build));
        Assert.Equal(100UL, Coins);
        Assert.True(mill.HPScale > 0.74f && mill.HPScale < 0.75f);
        // With 10 coins against a 50-coin repair, the shortfall is 40. One gem converts for 10 +
        // 1000 - 50 = 960 coins and repairs fully. With no coins and no gems the gem shop opens.
        Half(); Coins = 10;
        Click("LevelUpButton");
        Assert.True(On("ConvertGems"));
        Assert.Equal(40L, GameCore.TempCountForBuy);
        Click("ConvertButton");
        Assert.Equal((960UL, 9), (Coins, Gems));
        Assert.True(mill.HPScale > 0.99f);
        Half(); Coins = 0; Gems = 0;
        Click("Mill"); Click("LevelUpButton");
        Assert.True(On("ShopGems"));
    }

    [Fact]
    public void Build_StateRoundTripOldFormAndNoone()
    {
        Camp();
        var m = B("Mill");
        m.buildCost.lvl = 2; m.TimeIs.UpTime(12.5f); m.Up = true; m.Health = 1234.5f;
        for (int i = 0; i < 3; i++) m.buildSpecial[i].lvl = i + 1;
        // Loading "noone" leaves the state as it was, and loading the saved string after changing
        // every field brings back the same string.
        string s = m.SaveState();
        m.LoadState("noone");
        Assert.Equal(s, m.SaveState());
        m.buildCost.lvl = 0; m.TimeIs.UpTime(0); m.Up = false; m.Health = 1; m.buildSpecial[2].lvl = 0;
        m.LoadState(s);
        Assert.Equal(s, m.SaveState());
        // The old colon form sets timer, Stimer, level and Up. The too-large special level 99 is
        // clamped to the last cost index, and health keeps its value.
        m.LoadState("30:45:1:0:7:99");
        Assert.Equal((30f, 45f, 1, true, 1234.5f), (m.TimeIs.timer, m.TimeIs.Stimer, m.GetLVL(), m.Up, m.Health));
        Assert.Equal((0, 7, m.buildSpecial[2].costs.Count - 1), (m.buildSpecial[0].lvl, m.buildSpecial[1].lvl, m.buildSpecial[2].lvl));
        // The "B:" form sets level 5, Up off and health 5.
        m.LoadState("B:0:1:99:5:0");
        Assert.Equal((5, false, 5f), (m.GetLVL(), m.Up, m.Health));
    }

    [Fact]
    public void Tutorial_CaveLessonRocksAndSteps()
    {
        // With no save, the cave starts in training on a 50 HP pebble and shows the tap hint.
        Host.LoadScene("Cave"); Host.RunFrames(2);
        Assert.True(GameCore.Trening && On("Lesson"));
        Assert.Equal(("Pebble.", "50"), (Text("RockName"), Text("RockHP")));
        Assert.True(On("TutTapHint"));
        Key(KeyCode.Space);
        Assert.True(On("TutBreakHint") && !On("TutTap"));
        // The first hit moves to the break hint, and four more break the pebble and open the crit
        // hint without moving the rock selection.
        Hits(4);
        Assert.True(On("TutCritHint") && !On("TutBreak"));
        Assert.Equal((1, 0), (GamePlayScript.instance.UE, (int)GameCore.rockSel));
        for (int i = 0; i < 200 && !On("CritSpot"); i++) Host.RunFrames(1);
        // Hitting the crit spot ends its step. After the close the camp has no rocks opened and
        // the lesson is still on.
        Click("CritSpot");
        Assert.False(On("TutCrit"));
        Assert.Equal("20", Text("RockHP"));
        Click("Close", 12);
        Assert.Equal(("Camp", 0), (Host.SceneName, (int)GameCore.rockOpen));
        Assert.True(On("Lesson"));
    }
}
