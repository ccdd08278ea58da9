/*
 * Builds the camp scene object by object: a camera, the log reporter, MainScript with its sounds
 * and data assets, the five MainScript windows sharing one back button, the building windows under
 * Window_Controller, four clickable buildings, the bottom navigation row, the sale badge, the
 * lesson steps and a hidden debug panel. Game code is never called directly: each button carries
 * ButtonActionSettings from S, which send a named message, with an optional int or string, to a
 * target object. The controller object and MainScript exist before the buttons that address them,
 * and the window array is complete before BackTo wires the back button.
 */
using UnityEngine;

public static partial class Scenes
{
    // The camp: MainScript (made early, as its Awake runs GameCore.Init), the buildings, the windows, the lesson.
    static void Camp()
    {
        Cam();
        // The log viewer wakes first, so it keeps the start-up lines too.
        Add<TestReporter>(Add<Reporter>("Reporter").gameObject);
        var main = Add<MainScript>("MainScript");
        var m = main.gameObject;
        main.ASource = Snd("Sound"); main.AMusic = Snd("Music"); main.AEffects = Snd("Effects");
        // These assets are static fields filled by Scenes.Register, so this scene must be built
        // after Register has run.
        main.Lang = Langs(); main.builds = builds; main.rocks = rocks; main.spec = spec;
        main.frontBlack = Img("FrontBlack");

        // MainScript.Window: 0 shop and artefacts, 1 exchange, 2 a message window, 3 menu, 4 statistics.
        var back = Back();
        // The camp passes no SaloonMain, so the shop's SM stays null here.
        var shop = ShopWindow(null, back);
        var conv = ConvertWindow(back);
        var msg = Add<WindowControl>("MessageWindow", null, 0, 0, false);
        Text("MessageText", msg.gameObject);
        var menu = Add<MenuWindow>("MenuWindow", null, 0, 0, false);
        var mg = menu.gameObject;
        menu.txt = new[] { "Menu", "Sound", "Music", "Vibro", "Rate" };
        // Five texts at x -1, in rows from y 3 down to y -1, one for each key in txt and in the
        // same order.
        menu.buildText = Many(5, i => Text(menu.txt[i] + "Text", mg, -1, 3 - i));
        menu.color = new[] { Color.white, Gray };
        // The toggles stand at x 1.5 in the rows of Music (y 1), Sound (y 2) and Vibro (y 0),
        // while the array keeps the order Music, Sound, Vibro.
        menu.spriteRend = new[] {
            Btn("MusicToggle", mg, 1.5f, 1, S(mg, "SendMusicOnOff")).GetComponent<SpriteRenderer>(),
            Btn("SoundToggle", mg, 1.5f, 2, S(mg, "SendSoundOnOff")).GetComponent<SpriteRenderer>(),
            Btn("VibroToggle", mg, 1.5f, 0, S(mg, "SendVibroOnOff")).GetComponent<SpriteRenderer>() };
        Btn("RateButton", mg, 1.5f, -1, S(mg, "OpenURL"));
        var stats = Add<WindowControl>("Statistic", null, 0, 0, false);
        var st = Add<stateText>("StatText", stats.gameObject);
        st.Tmsh = Add<TMPro.TextMeshProUGUI>(st.gameObject);
        st.txt = "Statistic";
        // The position in this array is the index MainScript.Window uses.
        main.Window = new WindowControl[] { shop, conv, msg, menu, stats };
        // winName becomes the object name, for example MessageWindow or MenuWindow.
        foreach (var w in main.Window) { w.backClose = back; w.winName = w.name; }
        // This runs after the array is final: the back button gets entry 0 on the shop and then
        // one Close entry per window, six entries in all.
        BackTo(back, main.Window);

        // Building windows: texts 0 name, 1 level, 2 price, 3 time left and gems, 4..6 specials.
        var wcg = Obj("Window_Controller");
        WindowMain Bw(string name)
        {
            var w = Add<WindowMain>(name, null, 0, 0, false);
            w.winName = name;
            // Seven TextMesh rows at x -1, from y 3 down to y -3, named after the window, for
            // example ShopBuildName through ShopBuildSpec3.
            w.texts = Many(7, i => Text(name + new[] { "Name", "Level", "Price", "Time", "Spec1", "Spec2", "Spec3" }[i], w.gameObject, -1, 3 - i));
            return w;
        }
        var shopBuild = Bw("ShopBuild");
        Btn("BuyButton", shopBuild.gameObject, 0, -4, S(wcg, "BuildBuy"));
        var upBuild = Bw("UpBuild");
        Btn("SkipButton", upBuild.gameObject, 0, -4, S(wcg, "BuyUp"));
        var mineBuild = Bw("MineBuild");
        Btn("MineUpButton", mineBuild.gameObject, 0, -4, S(wcg, "BuildBuy"));
        Btn("MineSkipButton", mineBuild.gameObject, 2, -4, S(wcg, "BuyUp"));
        var inBuild = Bw("ShopInBuild");
        Btn("LevelUpButton", inBuild.gameObject, 0, -4, S(wcg, "BuildBuy"));
        // Three buttons at x 2 and y 0, -1 and -2, sending BuySpec with the index 0, 1 or 2.
        for (int i = 0; i < 3; i++) Btn("Spec" + (i + 1), inBuild.gameObject, 2, 0 - i, S(wcg, "BuySpec", i));
        // Registers the four building windows plus the shop and the exchange, and makes the
        // WindowBack backdrop.
        Controller(wcg, shopBuild, upBuild, mineBuild, inBuild, shop, conv);

        // The buildings: a click sends BuildActivited; the timer text shows the build time left.
        Building Bld(string name, EnumBuild eb, string parent, float x, float y)
        {
            var go = Obj(name, null, x, y);
            // The click hits this 2 by 2 collider.
            Add<Collider>(go).size = new Vector3(2, 2, 1);
            var sr = Add<SpriteRenderer>(go);
            var b = Add<Building>(go);
            b.Name = name; b.Ebuild = eb; b.nameParent = parent; b.Main = main;
            b.Aclips = Clips(3); b.sprites = Sprites(2); b.selfsprite = Sprites(3); b.sprR = sr;
            // One level object, a child named after the building with Site appended.
            b.lvlobjects = new[] { Obj(name + "Site", go) };
            // timerBuild is left unset here; TimeBuilding.Show writes an empty string while it is
            // null.
            b.timeUP = new TimeBuilding { text = Text(name + "Timer", go, 0, -1.2f) };
            b.BUID = Add<ButtonIndex>(go);
            b.BUID.comp = sr; b.BUID.onClick = true;
            // One press animation with a forceScale of 0.2 in x and y.
            b.BUID.animations = new[] { new buttonAnim { forceScale = new Vector3(0.2f, 0.2f, 0) } };
            Add<ButtonAction>(go).objectives = new[] { S(go, "BuildActivited") };
            return b;
        }
        // The four buildings sit on a grid at plus or minus 1.5: Mill top left, Smithy top right,
        // Sluice bottom left, Mine bottom right. The three Skill buildings name Mine as their
        // parent.
        var mill = Bld("Mill", EnumBuild.Skill, "Mine", -1.5f, 1.5f);
        Add<Rotate>("MillWheel", mill.gameObject, 0.6f, 0.6f);
        var smithy = Bld("Smithy", EnumBuild.Skill, "Mine", 1.5f, 1.5f);
        var smoke = Add<SetLayerDraw>("SmithySmoke", smithy.gameObject, 0, 1);
        Add<ParticleRenderer>(smoke.gameObject);
        smoke.id = 1; smoke.sortId = 5;
        var sluice = Bld("Sluice", EnumBuild.Skill, "Mine", -1.5f, -1.5f);
        var water = Add<SpriteAnimated>("SluiceWater", sluice.gameObject, 0, -0.5f);
        water.spriteR = Add<SpriteRenderer>(water.gameObject);
        water.selfsprite = Sprites(4);
        var mine = Bld("Mine", EnumBuild.Mine, "", 1.5f, -1.5f);
        var shine = Add<shift>(mine.gameObject);
        shine.spd = new Vector2(2, 0); shine.End = 1;
        var ramp = Add<Ramp_Spike>("RampSpike", null, -0.5f, 0.3f);
        ramp.mysprite = Add<SpriteRenderer>(ramp.gameObject);

        // Navigation and the MainScript windows.
        Label(Btn("ToCave", null, -2.5f, -4.8f, S(m, "LoadLevel", "Cave")).gameObject, "Cave");
        Label(Btn("ToSaloon", null, -1.5f, -4.8f, S(m, "LoadLevel", "Saloon")).gameObject, "Saloon");
        // getWindow takes the EnumBuild as an int: Shop is 3, Artefacts 1, Menu 5 and Statistic 6.
        Label(Btn("ShopButton", null, -0.5f, -4.8f, S(m, "getWindow", (int)EnumBuild.Shop)).gameObject, "Shop");
        Label(Btn("ArtefactsButton", null, 0.5f, -4.8f, S(m, "getWindow", (int)EnumBuild.Artefacts)).gameObject, "ArtShop");
        Label(Btn("MenuButton", null, 1.5f, -4.8f, S(m, "getWindow", (int)EnumBuild.Menu)).gameObject, "Menu");
        // The six bottom buttons sit at y -4.8, with x running from -2.5 to 2.5 one unit apart;
        // only this one has no label.
        Btn("StatsButton", null, 2.5f, -4.8f, S(m, "getWindow", (int)EnumBuild.Statistic));
        var bar = Add<ResizeToScreen>("TopBar", null, 0, 5.2f);
        bar.pos = bar.scale = true;
        Add<SpriteRenderer>(bar.gameObject);
        var ads = Add<bubbleAnim>("AdsBubble", null, -2.5f, 3.5f);
        ads.Bubble = Obj("Bubble", ads.gameObject).transform;
        ads.ADS = Obj("AdsIcon", ads.gameObject).transform;
        Add<Collider>(ads.gameObject);
        // Tapping the ad bubble opens the same shop window as ShopButton.
        Add<ButtonAction>(ads.gameObject).objectives = new[] { S(m, "getWindow", (int)EnumBuild.Shop) };

        // The sale badge; textGUI[2] shows the time left of the sale.
        var sale = Btn("SaleShop", null, 2.5f, 3.5f, S(m, "getWindow", (int)EnumBuild.Shop)).gameObject;
        main.SaleShop = sale;
        main.textGUI = new[] { Text("SaleTitle", sale, 0, 0.4f, "SALE"), Text("SaleInfo", sale, 0, 0, "Gem packs for less"), Text("SaleTime", sale, 0, -0.4f) };
        // The badge starts hidden.
        sale.SetActive(false);

        // The lesson, on while GameCore.Trening: buy the Mill, wait for it, open it, close it.
        var lesson = Obj("Lesson", null, 0, 4.2f, false);
        Add<TutorialMemory>(lesson);
        main.Lession_obj = lesson;
        // Each step's off event is the next step's on event, so Event_ShopBuild_Mill,
        // BuildBuy_Mill, BuildUp_Mill and BuildBuy_Spec pass the visible hint from one step to the
        // next.
        var first = Step("TutBuyMill", lesson, "Event_ShopBuild_Mill", "BuildBuy_Mill", "Buy the Mill (100 coins). Short of coins? Break rocks in the cave.");
        var start = Text("HintStart", first.gameObject, 0, 0, "Tap the Mill to build it.").gameObject;
        // This extra hint is active from the start and hides once the first step turns on.
        first.eventsOn.AddListener(() => start.SetActive(false));
        Step("TutWaitMill", lesson, "BuildBuy_Mill", "BuildUp_Mill", "The Mill is being built: wait, or finish it for gems.");
        Step("TutMillSpecs", lesson, "BuildUp_Mill", "BuildBuy_Spec", "The Mill is up! Tap it to see its upgrades.");
        // When it turns on, the last step both shows its hint and calls main.TreningEnd; its off
        // id is empty.
        var end = Step("TutEnd", lesson, "BuildBuy_Spec", "", "Training complete! Tap here to close.", main.TreningEnd);
        // Child 0 is the hint text that Step made; it is renamed and given a collider and a
        // WindowClose aimed at the whole lesson with Active false.
        var hint = end.transform.GetChild(0).gameObject;
        hint.name = "LessonClose";
        Add<Collider>(hint);
        var wcl = Add<WindowClose>(hint);
        wcl.Target = lesson; wcl.Active = false;

        // The debug panel (Menu key).
        var ds = Add<DebugSystem>("DebugSystem");
        var panel = Obj("DebugPanel", null, 0, -3, false);
        ds.dobj = panel;
        Add<AdminSaveEditor>(panel);
        // The debug buttons send int amounts: 100 gems and 5000 coins.
        Btn("AddGemsButton", panel, -1, 0, S(ds.gameObject, "AddGems", 100));
        Btn("AddCoinButton", panel, 1, 0, S(ds.gameObject, "AddCoin", 5000));
        var dc = Add<WindowClose>("DebugClose", panel, 2.5f, 0.5f);
        Add<Collider>(dc.gameObject);
        dc.Target = panel;
    }
}
