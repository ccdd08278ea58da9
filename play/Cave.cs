using UnityEngine;

public static partial class Scenes
{
    // The cave: the rock carries GamePlayScript, since a tap counts only when the raycast hits its own transform.
    static void Cave()
    {
        Cam();
        // The lesson is made first, so its steps start (and listen) before the rock's first load sends RockLoad_0.
        var lg = Obj("Lesson", null, 0, 4.2f, false);
        var lc = Add<LessonCave>(lg);
        lc.LessonRocks = lessonRocks; lc.spriteID = Sprites(4);
        Add<TutorialMemory>(lg);
        Step("TutTap", lg, "RockLoad_0", "Next1_end", "Tap the rock (or press Space).");
        Step("TutBreak", lg, "Next1_end", "FirstRock", "Keep tapping until it breaks.");
        Step("TutCrit", lg, "FirstRock", "DamPoint_end", "Tap the shining spot for a critical hit.");

        var rock = Obj("Rock", null, 0, 0.5f);
        var g = Add<GamePlayScript>(rock);
        Add<Collider>(rock).size = new Vector3(4, 4, 1);
        g.spr = Add<SpriteRenderer>("RockSprite", rock);
        g.Lesson = lc;
        g.Lang = Langs(); g.builds = builds; g.rocks = rocks; g.spec = spec;
        g.ASource = Snd("Sound"); g.AMusic = Snd("Music"); g.AEffects = Snd("Effects");
        g.MineSPR = Sprites(5); g.MainRend = Img("MineImage");
        g.hits = Clips(2); g.RockDestroy = Clips(2); g.ArtSnd = Clips(2);
        g.CharObj = Many(5, i => Obj("Hero" + i, null, -2, -3, false));
        g.spriteID = Sprites(4);
        g.v = new Vector3(0.2f, 0.1f, 0.8f);
        g.frontBlack = Img("FrontBlack");
        g.HBar = Add<RectTransform>(Obj("HPBar", null, 0, 3.2f));
        g.Stars = Many(3, i => Obj("Star" + (i + 1), null, i - 1, 3.7f, false));
        string[] tn = { "RockName", "RockHP", "RockArmor", "RockCost", "DamText", "CritText", "AutoText" };
        var t = Many(7, i => Ui(tn[i], null, i < 4 ? -1.5f : 1.5f, 5 - 0.4f * (i % 4)));
        g.textname = t[0]; g.texthp = t[1]; g.textarmor = t[2]; g.textcost = t[3]; g.textDam = t[4]; g.textCrit = t[5]; g.textAuto = t[6];

        // Floating damage numbers: an inactive prefab that the pool clones.
        var dps = Add<DPSTimer>("DPS", null, 0, 0, false);
        dps.TMesh = Add<TMPro.TextMeshPro>(dps.gameObject);
        dps.color = new[] { Color.white, Color.clear };
        Add<Rigidbody2D>(dps.gameObject);
        g.DpsPoint = dps.gameObject;

        // The crit spot shows now and then in front of the rock; a click sends Crit.
        var crit = Btn("CritSpot", null, 0, 0, S(rock, "Crit"));
        crit.transform.localPosition = new Vector3(0.5f, 1.5f, -1);
        crit.gameObject.SetActive(false);
        g.critObj = crit.transform;
        g.critAnim = Add<Animation>("CritFlash", rock);
        g.rockCrack = Add<offEmitDelay>("RockCrack", rock, 0, 0, false);
        g.dust = Add<offEmitDelay>("Dust", rock, 0, -1, false);

        // Artefacts: the drop flies to its slot; a slot's click spends one (artefactActive 0..2).
        g.artName = new[] { "ArtName1", "ArtName2", "ArtName3" };
        var drop = Obj("ArtDrop", null, 0, 1, false);
        g.ArtRendSpr = Add<SpriteRenderer>(drop);
        g.PrcAnimArtSet = Add<ProcedureAnim>(drop);
        g.artTextMesh = Text("ArtText", drop, 0, -0.6f);
        g.artDrop = drop;
        g.gemsDrop = Obj("GemsDrop", null, 0, 2, false);
        g.SpriteArt = Sprites(3);
        g.Artefacts = Many(3, i => {
            var b = Btn("Artefact" + (i + 1), null, 1.5f * i - 1.5f, -4, S(rock, "artefactActive", i)).gameObject;
            Obj("Artefact" + (i + 1) + "Glow", b, 0, 0, false);
            return b; });
        var eff = Add<artefactControlEffect>("ArtEffect", null, 0, 0, false);
        eff.spr = Add<SpriteRenderer>(eff.gameObject);
        eff.color = new[] { Color.clear, Color.white };
        g.arteff = eff;
        g.ColorTextArtefact = new[] { Color.white, Color.yellow };

        // The arrows switch rocks (SwitchRock) and are the buttons GamePlayScript greys out.
        foreach (int d in new[] { -1, 1 })
        {
            var a = Obj(d < 0 ? "ArrowLeft" : "ArrowRight", null, 2.6f * d, 0.5f);
            Add<Collider>(a); Add<SpriteRenderer>(a);
            var sw = Add<SwitchRock>(a);
            sw.sndMove = Clips(2); sw.rockObj = g; sw.num = d;
            var b = Add<UnityEngine.UI.Button>(a);
            if (d < 0) g.BLeft = b; else g.BRight = b;
        }
        Btn("Close", null, 2.6f, 5.2f, S(rock, "Close"));
        Add<GoogleMobileAdsDemoScript>("AdsBanner", null, 0, -5.3f);
    }
}
