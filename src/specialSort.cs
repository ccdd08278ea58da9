/*
 * Holds parallel lists of coin prices and value strings, one pair per Add, with lvl used by
 * callers as an index into both; specialList fills an array with fresh, empty instances.
 */
using System.Collections.Generic;

// Levels of (coin price, value) and the current level.
public class specialSort {
    public int lvl;
    public List<int> costs = new List<int>();
    public List<string> values = new List<string>();

    public void Add(int cost, string value) {
        costs.Add(cost);
        values.Add(value);
    }

    public static specialSort[] specialList(int n) {
        specialSort[] list = new specialSort[n];
        for (int i = 0; i < n; i++) list[i] = new specialSort();
        return list;
    }
}
