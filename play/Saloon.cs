/*
 * Builds the saloon scene: a camera, SaloonMain with the same sounds and data assets as the camp,
 * five heroes on a carousel, the CharInfo panel, and arrow, unlock and upgrade buttons that
 * message SaloonMain. It also adds the shop and exchange windows with their own back button and
 * Window_Controller.
 */
using UnityEngine;

public static partial class Scenes
{
    // The saloon: the heroes on a carousel (charDraws: figure, plate, lock), the hero panel and the shop.
    static void Saloon()
    {
        Cam();
        var s = Add<SaloonMain>("SaloonMain");
        var sg = s.gameObject;
        s.ASource = Snd("Sound"); s.AMusic = Snd("Music"); s.AEffects = Snd("Effects");
        s.Lang = Langs(); s.builds = builds; s.rocks = rocks; s.spec = spec;
        s.buy = new AudioClip(); s.notbuy = new AudioClip();
        s.frontBlack = Img("FrontBlack");
        s.animUp = Obj("LevelUpAnim", null, 0, 2, false);
        s.Experiance = Obj("ExpBar", null, 0, -1).transform;
        // Four empty word slots; CharInfo.Word reads them as its button and level words, 0 to 3.
        s.textMesh = new TextMesh[0]; s.objects = new GameObject[0]; s.text = new string[4];
        s.colors = new[] { Color.white, Gray };
        // One achievement id and one character id for each of the five heroes, in carousel order.
        s.Achivmient = new[] { "achievement_joe", "achievement_bufalo", "achievement_bill", "achievement_sally", "achievement_mechanik" };
        s.charIDSel = new[] { 0, 1, 2, 3, 4 };
        s.shiftForce = 20; s.shiftFriction = 30;
        var circle = Obj("Carousel", null, 0, 1.5f);
        s.objectCircle = circle.transform;
        s.charDraws = Many(5, i => {
            // Hero i stands at x = i times SaloonMain.shiftCharShift along the carousel.
            var h = Obj("Hero" + i, circle, i * s.shiftCharShift, 0);
            var a = Add<ActiveDeactive>(h);
            a.objects = new[] {
                new ActionACTDEA { obj = Obj("Figure" + i, h), active = true },
                new ActionACTDEA { obj = Obj("Plate" + i, h, 0, -1.5f), active = true },
                new ActionACTDEA { obj = Obj("Lock" + i, h, 0, 0, i > 0), active = false } };
            return a; });
        var ci = Add<CharInfo>("CharInfo", null, 0, -1.5f);
        ci.saloon = s;
        // Rows at 0, -0.6, -1.2 and -1.8 below CharInfo, in the order ReDraw fills them.
        ci.texts = Many(4, i => Text("Char" + new[] { "Name", "Info", "Price", "Button" }[i], ci.gameObject, 0, -0.6f * i));
        s.charInfo = ci;

        void Arrow(string n, ButtonActionChar.Action act, float x, float y, ButtonActionSettings send)
            => Add<ButtonActionChar>(Btn(n, null, x, y, send).gameObject).num = act;
        // The arrows send ShiftChar with -1 or 1; the unlock button sends Buy and carries the Buy
        // action.
        Arrow("ArrowLeft", ButtonActionChar.Action.Left, -2.6f, 1.5f, S(sg, "ShiftChar", -1));
        Arrow("ArrowRight", ButtonActionChar.Action.Right, 2.6f, 1.5f, S(sg, "ShiftChar", 1));
        Arrow("UnlockButton", ButtonActionChar.Action.Buy, -1.5f, -4.3f, S(sg, "Buy"));
        Btn("UpgradeButton", null, 0, -4.3f, S(sg, "UpgradeChar"));
        Btn("UpgradeGemsButton", null, 1.5f, -4.3f, S(sg, "UpgradeCharForGems"));
        Label(Btn("Close", null, 2.6f, 5.2f, S(sg, "LoadLevel", "Camp")).gameObject, "Camp");

        // The shop opens from here (GetWindowShop) or through Window_Controller; its buttons also show the back button.
        var back = Back();
        // Here the shop knows the saloon through its SM field.
        var shop = ShopWindow(s, back);
        var conv = ConvertWindow(back);
        s.saloonShop = shop;
        // At first entries 0 and 1 both close the shop, and entry 2 closes the exchange.
        BackTo(back, shop, conv);
        Controller(Obj("Window_Controller"), shop, conv);
        foreach (var (n, page, x) in new[] { ("ShopButton", EnumBuild.Shop, -2.5f), ("ArtefactsButton", EnumBuild.Artefacts, -1.5f) })
        {
            // Shop and Artefacts go as the ints 3 and 1, and each button's WindowClose is aimed at
            // the back button with Active true.
            var b = Btn(n, null, x, -5.2f, S(sg, "GetWindowShop", (int)page)).gameObject;
            var wcl = Add<WindowClose>(b);
            wcl.Target = back.gameObject; wcl.Active = true;
            Label(b, page == EnumBuild.Shop ? "Shop" : "ArtShop");
        }
    }
}
