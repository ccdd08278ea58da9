/// <summary>
/// One rock's stats; GetFrom copies every field of another RockInfo into this one.
/// </summary>
public class RockInfo {
    public string Name;
    public int HP, armor, cost, gemsDrop;
    public byte stars;

    public void GetFrom(RockInfo r) {
        Name = r.Name; HP = r.HP; armor = r.armor; cost = r.cost; gemsDrop = r.gemsDrop; stars = r.stars;
    }
}
