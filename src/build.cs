/*
 * Keeps one building's level, its upgrade timer and decaying health, plus the levels of its
 * specials, all paid for with GameCore coins. Buy pays and starts TimeIs with the next level's
 * build time, and Update raises the level once that timer is done. While no upgrade is pending,
 * Update drains Health until a level is lost. BuySpecial takes effect at once, with no timer.
 * SaveState and LoadState turn the whole state into one colon-separated line and back.
 */
using System.Globalization;
using UnityEngine;

// buildCost entry k: price and build time (s) of level k+1. Special entry k: value at level k and price of k -> k+1.
public class build {
    public string name;
    public specialSort buildCost = new specialSort();
    public specialSort[] buildSpecial = new specialSort[0];
    public build ParentBuild;
    public TimerBuild TimeIs = new TimerBuild();
    public bool Up;
    public float Health;
    public float HealthDay = 86400;
    public float HPScale { get { return Health / HealthDay; } }
    static CultureInfo IC = CultureInfo.InvariantCulture;

    public int GetLVL() { return buildCost.lvl; }

    public void Gift() {
        if (buildCost.lvl == 0) buildCost.lvl = 1;
    }

    // n: 0 the building, k the special k-1; -1 when there is no next level
    int NextCost(int n) {
        if (n > buildSpecial.Length) return -1;
        specialSort s = n == 0 ? buildCost : buildSpecial[n - 1];
        // A special can rise only to costs.Count - 1, so its last price is never charged, while
        // the building goes up to costs.Count. With costs {100, 250}, the building offers 100,
        // then 250, then -1; a special offers 100, then -1.
        return s.lvl < s.costs.Count - (n == 0 ? 0 : 1) ? s.costs[s.lvl] : -1;
    }

    public bool GetCanBuy(int n) {
        int c = NextCost(n);
        return c >= 0 && GameCore.GetCoins() >= (ulong)c;
    }

    public bool GetCanBuyNext(int n) {
        int c = NextCost(n);
        // This is true also when nothing is left to buy, so a maxed level never reads as
        // unaffordable.
        return c < 0 || GameCore.GetCoins() >= (ulong)c;
    }

    public int GetBuildCost() { return Mathf.Max(NextCost(0), 0); }
    public int GetSpecCost(int i) { return Mathf.Max(NextCost(i + 1), 0); }

    public string GetSpecLvl(int i) {
        if (i >= buildSpecial.Length) return string.Empty;
        return buildSpecial[i].values[buildSpecial[i].lvl];
    }

    public bool Buy() {
        if (!TimeIs.Done() || !GetCanBuy(0)) return false;
        GameCore.AddCoins(-(long)GetBuildCost());
        // The level is not raised here. Up marks the pending step, and Update finishes it through
        // LVLUP when the timer is done.
        TimeIs.UpTime(float.Parse(buildCost.values[buildCost.lvl], IC));
        Up = true;
        return true;
    }

    public bool BuySpecial(int i) {
        if (!GetCanBuy(i + 1)) return false;
        GameCore.AddCoins(-(long)GetSpecCost(i));
        buildSpecial[i].lvl++;
        return true;
    }

    public int RepairCost() {
        if (GetLVL() == 0) return 0;
        // The price of the current level is scaled by the missing share of health and rounded up.
        // A level that cost 250, at half health, costs 125 to repair.
        return Mathf.CeilToInt(buildCost.costs[GetLVL() - 1] * Mathf.Clamp01(1 - HPScale));
    }

    public bool CanRepair() {
        return HPScale < 0.7f && GetLVL() > 0 && GameCore.GetCoins() >= (ulong)RepairCost();
    }

    public void Repair() {
        GameCore.AddCoins(-(long)RepairCost());
        RepairFree();
    }

    public void RepairFree() { Health = HealthDay; }

    public bool LVLUP() {
        if (!Up) return false;
        buildCost.lvl = Mathf.Min(buildCost.lvl + 1, buildCost.costs.Count);
        Up = false;
        RepairFree();
        return true;
    }

    public void LVLDown() {
        if (buildCost.lvl > 0) buildCost.lvl--;
        RepairFree();
    }

    public void Update() {
        TimeIs.Update();
        if (!TimeIs.Done()) return;
        // A pending upgrade takes priority. Otherwise a built level loses fixedDeltaTime of Health
        // per call, and at zero or below it drops one level and refills Health.
        if (Up) LVLUP();
        else if (GetLVL() > 0 && (Health -= Time.fixedDeltaTime) <= 0) LVLDown();
    }

    // "B:timer:Stimer:lvl:Health:Up:s0:s1:s2"
    public string SaveState() {
        string s = string.Join(":", "B", TimeIs.timer.ToString(IC), TimeIs.Stimer.ToString(IC), buildCost.lvl, Health.ToString(IC), Up ? 1 : 0);
        foreach (specialSort sp in buildSpecial) s += ":" + sp.lvl;
        return s;
    }

    // Also reads the old "timer:lUpTimer:lvl[:s0:s1:s2]" (Up left as is) and "noone"; missing values stay.
    public void LoadState(string state) {
        string[] p = state.Split(':');
        // After the "B" tag, o is 1, so lvl is p[3], Health is p[4] and Up is p[5]; setting o to 3
        // then puts special i at p[6 + i]. Old lines keep o at 0, so special i sits at p[3 + i]. A
        // bare "noone" parses nothing and keeps every value. F truncates a level, so "2.7" gives
        // 2, and the clamps keep levels in range.
        int o = p[0] == "B" ? 1 : 0;
        TimeIs.timer = F(p, o, TimeIs.timer);
        TimeIs.Stimer = F(p, o + 1, TimeIs.Stimer);
        buildCost.lvl = Mathf.Clamp((int)F(p, o + 2, buildCost.lvl), 0, buildCost.costs.Count);
        if (o > 0) {
            Health = F(p, 4, Health);
            Up = F(p, 5, Up ? 1 : 0) > 0;
            o = 3;
        }
        for (int i = 0; i < buildSpecial.Length; i++)
            buildSpecial[i].lvl = Mathf.Clamp((int)F(p, o + 3 + i, buildSpecial[i].lvl), 0, buildSpecial[i].costs.Count - 1);
    }

    static float F(string[] p, int i, float d) {
        float v;
        return i < p.Length && float.TryParse(p[i], NumberStyles.Float, IC, out v) ? v : d;
    }
}
