/*
 * Holds one artefact's working time, cost multiplier and seven stat multipliers, all set through
 * the constructor, plus a count that is kept at zero or above.
 */
using UnityEngine;

public class Artefact  {
	public float timeWork = 0;
	public float costmulty = 1;
	int Cout = 0;
	public int cout {
		get {
			return Cout;
		}
		// A negative assignment is clamped, so subtracting 3 from a count of 1 leaves 0, not -2.
		set {
			Cout = value;
			if ( Cout < 0 ) Cout = 0;
		}
	}
	public float dam = 1;
	public float critdam = 1;
	public float crittime = 1;
	public float autodam = 1;
	public float autotime = 1;
	public float gemschance = 1;
	public float gemstime = 1;

	public Artefact(float TimeA , float CostMylty , float Damage , float CritDamage , float CritTime , float AutoDamage , float AutoTime , float GemsChance , float GemsTime ) {
		timeWork = TimeA;
		costmulty = CostMylty;
		dam = Damage;
		critdam = CritDamage;
		crittime = CritTime;
		autodam = AutoDamage;
		autotime = AutoTime;
		gemschance = GemsChance;
		gemstime = GemsTime;
	}

}
