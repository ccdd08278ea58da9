// The scenes as the Unity editor would have saved them, built in code: the game's components on named objects,
// blank sprites and sounds, and the TextAssets read from Data/.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using Kind = ButtonActionSettings.EnumType;

public static partial class Scenes
{
    /// <summary>
    /// These are shared by every scene builder and filled only by Register, so a scene built before
    /// Register gets null assets.
    /// </summary>
    static TextAsset lang, builds, rocks, lessonRocks;
    static TextAsset[] spec;

    /// <summary>
    /// Without a directory it reads the Data folder beside the executable, loading each name
    /// through TextAsset.FromFile.
    /// </summary>
    public static void Register(string dataDir = null)
    {
        string d = dataDir ?? Path.Combine(AppContext.BaseDirectory, "Data");
        Func<string, TextAsset> f = n => TextAsset.FromFile(Path.Combine(d, n));
        lang = f("lang_en.txt"); builds = f("buildings.txt"); rocks = f("rocks.txt"); lessonRocks = f("lesson_rocks.txt");
        spec = new[] { f("spec_mill.txt"), f("spec_smithy.txt"), f("spec_sluice.txt") };
        // These are the names that Host.LoadScene and the LoadLevel messages use; MainMenu holds
        // only a camera.
        Host.RegisterScene("Camp", Camp);
        Host.RegisterScene("Cave", Cave);
        Host.RegisterScene("Saloon", Saloon);
        Host.RegisterScene("MainMenu", () => Cam());
    }

    // Any live object by name, active or not.
    public static GameObject Find(string name)
    {
        // A linear walk over Host.Objects: with duplicate names the first one met wins, and null
        // means none was found.
        foreach (GameObject go in Host.Objects) if (go.name == name) return go;
        return null;
    }

    /// <summary>
    /// Both English and Unknown map to the one loaded language file.
    /// </summary>
    static LangSelect[] Langs() => new[] {
        new LangSelect { lang = SystemLanguage.English, file = lang },
        new LangSelect { lang = SystemLanguage.Unknown, file = lang } };

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x and y are local to the parent; z is always
        // 0.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Activation is set last, and an inactive parent still hides an active child.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true) where T : Component
        => Obj(name, parent, x, y, active).AddComponent<T>();

    /// <summary>
    /// Calls f in index order from 0 to n-1, so side effects such as created objects follow that
    /// order.
    /// </summary>
    static T[] Many<T>(int n, Func<int, T> f) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = f(i); return a; }
    static Sprite[] Sprites(int n) => Many(n, i => new Sprite());
    static AudioClip[] Clips(int n) => Many(n, i => new AudioClip());
    static AudioSource Snd(string name) => Add<AudioSource>(name);
    static Color Gray => new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Every scene starts with this: a camera at z -10 tagged MainCamera.
    /// </summary>
    static Camera Cam()
    {
        var go = Obj("Main Camera");
        go.transform.localPosition = new Vector3(0, 0, -10);
        go.tag = "MainCamera";
        return Add<Camera>(go);
    }

    static Image Img(string name, GameObject parent = null, bool active = true) => Add<Image>(name, parent, 0, 0, active);

    static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0, string text = "")
    {
        // An active TextMesh child whose text defaults to empty.
        var t = Add<TextMesh>(name, parent, x, y);
        t.text = text;
        return t;
    }

    static TextMeshProUGUI Ui(string name, GameObject parent = null, float x = 0, float y = 0) => Add<TextMeshProUGUI>(name, parent, x, y);

    // A language label, as MeshLangText fills it.
    static void Label(GameObject parent, string key)
    {
        // The label is a child named after its parent, for example ToCaveLabel, and txt holds the
        // language key rather than the shown text.
        var l = Add<MeshLangText>(parent.name + "Label", parent);
        l.Tmsh = Add<TextMeshProUGUI>(l.gameObject);
        l.txt = key;
    }

    // What one ButtonAction entry sends: the value's type picks the kind.
    static ButtonActionSettings S(GameObject to, string method, object value = null) => new ButtonActionSettings {
        obj = to, methodName = method, value = value?.ToString(),
        type = value is int ? Kind.Int : value is bool ? Kind.Bool : value is string ? Kind.String : Kind.Null };

    static ButtonAction Btn(string name, GameObject parent, float x, float y, params ButtonActionSettings[] sends)
    {
        var go = Obj(name, parent, x, y);
        // A collider of default size and a sprite renderer with a blank sprite; the sends become
        // the objectives in order, and an empty list is allowed.
        Add<Collider>(go);
        Add<SpriteRenderer>(go).sprite = new Sprite();
        var b = Add<ButtonAction>(go);
        b.objectives = sends;
        return b;
    }

    // A lesson step: its hint shows while the step is on.
    static TutorialObject Step(string name, GameObject parent, string on, string off, string hint, UnityAction atOn = null)
    {
        var go = Obj(name, parent);
        var h = Text(name + "Hint", go, 0, 0, hint).gameObject;
        // The hint starts hidden, and only the step's events switch it.
        h.SetActive(false);
        var t = Add<TutorialObject>(go);
        t.triggerEventID = on; t.triggerEventIDOff = off;
        // Fresh events replace any the component had: on shows the hint before calling atOn, and
        // off hides it.
        t.eventsOn = new UnityEvent(); t.eventsOff = new UnityEvent();
        t.eventsOn.AddListener(() => h.SetActive(true));
        if (atOn != null) t.eventsOn.AddListener(atOn);
        t.eventsOff.AddListener(() => h.SetActive(false));
        return t;
    }

    // The windows' back button (shown by LoadWindow): entry 0 is pointed at the open window by the shop and the exchange.
    static ButtonAction Back()
    {
        // Top right at (2.6, 5.2), hidden, and with no objectives until BackTo sets them.
        var b = Btn("BackButton", null, 2.6f, 5.2f);
        b.gameObject.SetActive(false);
        return b;
    }

    static void BackTo(ButtonAction back, params WindowControl[] wins)
    {
        // One entry more than there are windows: entry 0 starts as Close on the first window, then
        // each window gets its own Close, so three windows give four entries; an empty list throws
        // at wins[0].
        back.objectives = new ButtonActionSettings[wins.Length + 1];
        back.objectives[0] = S(wins[0].gameObject, "Close", true);
        for (int i = 0; i < wins.Length; i++) back.objectives[i + 1] = S(wins[i].gameObject, "Close", true);
    }

    // Gem packs and artefacts (ShopAndArtefats): textMesh 0 title, 1..8 packs and prices, 9..14 artefacts, 15..17
    // artefact prices (2nd, 1st, 3rd), 18..21 sale percents.
    static ShopAndArtefats ShopWindow(SaloonMain sm, ButtonAction back)
    {
        var go = Obj("ShopGems", null, 0, 0, false);
        var w = Add<ShopAndArtefats>(go);
        w.winName = "ShopGems"; w.SM = sm; w.backClose = back; w.typeWin = EnumBuild.Shop;
        w.Aclip = new AudioClip(); w.Artclip = new AudioClip();
        // The gem page starts visible and the artefact page hidden.
        var shop = Obj("ShopPage", go);
        var art = Obj("ArtPage", go, 0, 0, false);
        var t = w.textMesh = new TextMesh[22];
        w.saleOn = new GameObject[4];
        t[0] = Text("ShopTitle", go, 0, 4);
        for (int i = 0; i < 4; i++)
        {
            // Four rows at y 2.5, 1, -0.5 and -2.
            float y = 2.5f - 1.5f * i;
            // Pack i takes texts 1+2i and 2+2i, so the fourth pack uses 7 and 8.
            t[1 + 2 * i] = Text("Pack" + (i + 1), shop, -1.5f, y);
            t[2 + 2 * i] = Text("Pack" + (i + 1) + "Price", shop, 0.5f, y);
            w.saleOn[i] = Obj("Sale" + (i + 1), shop, 1.5f, y, false);
            // Each row's sale badge starts hidden and holds the percent text 18+i.
            t[18 + i] = Text("Sale" + (i + 1) + "Percent", w.saleOn[i]);
            Btn("BuyGems" + (i + 1), shop, 2.5f, y, S(go, "BuyShop", i));
            // Artefact rows fall at y 2.5, 0.5 and -1.5; the fourth pass stops after the pack row.
            float ay = 2.5f - 2f * (i % 3);
            if (i == 3) continue;
            // Artefact i takes texts 9+2i and 10+2i, which covers 9 to 14.
            t[9 + 2 * i] = Text("ArtName" + (i + 1), art, -1.5f, ay);
            t[10 + 2 * i] = Text("ArtInfo" + (i + 1), art, -1.5f, ay - 0.5f);
            // Prices go out of order: artefact 0 to text 16, 1 to 15, and 2 to 17.
            t[new[] { 16, 15, 17 }[i]] = Text("ArtPrice" + (i + 1), art, 1.5f, ay);
            Btn("BuyArt" + (i + 1), art, 2.5f, ay, S(go, "BuyArt", i));
        }
        // Each page holds an ActiveDeactive that shows that page and hides the other.
        w.acrdeact = new[] { Pages(shop, shop, art), Pages(art, art, shop) };
        return w;
    }

    static ActiveDeactive Pages(GameObject on, GameObject show, GameObject hide)
    {
        var a = Add<ActiveDeactive>(on);
        a.objects = new[] { new ActionACTDEA { obj = show, active = true }, new ActionACTDEA { obj = hide, active = false } };
        return a;
    }

    // The gem-to-coin exchange (Translate): the slider track is the "sldTrg" collider, its knob the slideTrig.
    static Translate ConvertWindow(ButtonAction back)
    {
        var go = Obj("ConvertGems", null, 0, 0, false);
        var w = Add<Translate>(go);
        w.winName = "ConvertGems"; w.backClose = back;
        w.buildText = new[] { Text("ConvertQuestion", go, 0, 2), Text("ConvertOut", go, 0, 1), Text("ConvertResult", go, 0, 0.5f) };
        w.txt = new[] { "TranQ", "TranOut", "{0} gems = {1} coins" };
        var track = Obj("sldTrg", go, 0, -1.5f);
        // The track collider is 4.4 by 0.6, and the knob starts at its centre.
        Add<Collider>(track).size = new Vector3(4.4f, 0.6f, 1);
        var knob = Obj("SlideKnob", track);
        Add<SpriteRenderer>(knob);
        w.slideTrig = knob.transform;
        Label(Btn("ConvertButton", go, 0, -3, S(go, "Convert")).gameObject, "TranConfirm");
        return w;
    }

    // Window_Controller with the building windows it opens by name; the dark backdrop closes the open one.
    static Window_Controller Controller(GameObject go, params WindowMain[] wins)
    {
        // The component goes onto the object the caller passes, so buttons made earlier that
        // address that object reach it.
        var wc = Add<Window_Controller>(go);
        wc.initsWindow.AddRange(wins);
        // The backdrop tint is black at 0.6 alpha.
        wc.colorBack = new Color(0, 0, 0, 0.6f);
        wc.sprites = Sprites(2);
        wc.clipBuy = new AudioClip();
        var bg = Btn("WindowBack", null, 0, 0, S(go, "CloseNowWindow"));
        // The backdrop covers 6.4 by 11.4 and starts hidden; a tap sends CloseNowWindow to the
        // controller.
        bg.GetComponent<Collider>().size = new Vector3(6.4f, 11.4f, 1);
        wc.backgroundImage = Add<Image>(bg.gameObject);
        bg.gameObject.SetActive(false);
        return wc;
    }
}
