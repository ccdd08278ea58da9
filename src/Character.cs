/*
 * Models a character's nine stats as a base array plus per-tier skill bonuses, with fractional
 * skill progress in skillLVL. CalcCost turns that progress into the current stats, the current
 * tier and its coin and gem prices, so it must run after every change to skillLVL and after tiers
 * are added with AddSkill. Upgrade spends coins for one click-sized step and buySkill spends gems
 * to finish the tier at once. Buy and Gift unlock the character. CalcCost and Information index
 * into skills, so both throw while the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character {
	public string idName = string.Empty;
	public string Name = "NoName Joe";
	public string Info = "OldScool Man 20% cooled!\n 25% to golden!";

	public SkillLVL skilllvlNow;

	public int gemscost = 0;
	public int Moneycost = 0;
	public int lvlMax = 0;

	/// <summary>
	/// The integer part counts completed tiers, and the fraction is click progress inside the next
	/// tier; 2.25 means two tiers done and a quarter of the third.
	/// </summary>
	public float skillLVL = 0;//Оригинал уровень навыка
	public float skillThisLVL = 0;//Дискретный скилл на текущий момент
	/// <summary>
	/// These are the effective stats that CalcCost rebuilds from charstatsDef plus one tier's
	/// bonus; the properties below name each index.
	/// </summary>
	public float[] charstats = new float[ 9 ];
	public float[] charstatsDef = new float[ 9 ];
	public float[] charstatsSkill = new float[ 9 ];

	public bool Unlocked = false;
	public int cost = int.MaxValue;
	public int costGems = int.MaxValue;
	public float gemsMax = 1;
	float deldel = 1;

/// <summary>
/// One skill tier: the clicks that fill it, the coin price per click, the full gem price to skip
/// it, and the stat bonuses that are added to the base stats once it is reached.
/// </summary>
public class SkillLVL {
	public int clicks = 0;
	public int clickCost = 0;
	public int gemsCost = 0;
	public float[] charstatsSkill = new float[ 9 ];
	}
	public List<SkillLVL> skills = new List<SkillLVL>();

	public float dam {
		get {
			return charstats[ 0 ];
		}
		set {
			charstats[ 0 ] = value;
		}
	}
	public float critdam {
		get {
			return charstats[ 1 ];
		}
		set {
			charstats[ 1 ] = value;
		}
	}
	public float crittime {
		get {
			return charstats[ 2 ];
		}
		set {
			charstats[ 2 ] = value;
		}
	}
	public float artdam {
		get {
			return charstats[ 3 ];
		}
		set {
			charstats[ 3 ] = value;
		}
	}
	public float arttime {
		get {
			return charstats[ 4 ];
		}
		set {
			charstats[ 4 ] = value;
		}
	}
	/// <summary>
	/// Index 6 holds GemsTime and index 5 holds GemsChance, matching the order the constructor and
	/// AddSkill write them.
	/// </summary>
	public float gemstime {
		get {
			return charstats[ 6 ];
		}
		set {
			charstats[ 6 ] = value;
		}
	}

	public float gemschance {
		get {
			return charstats[ 5 ];
		}
		set {
			charstats[ 5 ] = value;
		}
	}

	public float automoney {
		get {
			return charstats[ 7 ];
		}
		set {
			charstats[ 7 ] = value;
		}
	}
	public float autoclick {
		get {
			return charstats[ 8 ];
		}
		set {
			charstats[ 8 ] = value;
		}
	}

	public Character() {
	}

	/// <summary>
	/// Only the base stats are filled here; charstats stays all zero until CalcCost runs. The
	/// display name and info template are looked up under the keys "Character_"+Name and
	/// "Character_"+Name+"_Info".
	/// </summary>
	public Character( float DamagePower , float CriticalDamage , float CriticalTime , float ArtefactDamage , float ArtefactTime , float GemsChance , float GemsTime , float AutoMoney , float AutoClick , int costCoins , int gemsCost , string Name ) {
		charstatsDef[ 0 ] = DamagePower;
		charstatsDef[ 1 ] = CriticalDamage;
		charstatsDef[ 2 ] = CriticalTime;
		charstatsDef[ 3 ] = ArtefactDamage;
		charstatsDef[ 4 ] = ArtefactTime;
		charstatsDef[ 5 ] = GemsChance;
		charstatsDef[ 6 ] = GemsTime;
		charstatsDef[ 7 ] = AutoMoney;
		charstatsDef[ 8 ] = AutoClick;
		cost = costCoins;
		costGems = gemsCost;
		LoadInfo( GameCore.GetLangHash( "Character_" + Name ) , GameCore.GetLangHash( "Character_" + Name + "_Info" ) );
		idName = Name;
	}

	/// <summary>
	/// Tiers are numbered by call order, so the first call defines tier 0.
	/// </summary>
	public void AddSkill( float DamagePower , float CriticalDamage , float CriticalTime , float ArtefactDamage , float ArtefactTime , float GemsChance , float GemsTime , float AutoMoney , float AutoClick , int LVLClicks , int CostClick , int GemsUp ) {
		SkillLVL skill = new SkillLVL();
		skill.charstatsSkill[ 0 ] = DamagePower;
		skill.charstatsSkill[ 1 ] = CriticalDamage;
		skill.charstatsSkill[ 2 ] = CriticalTime;
		skill.charstatsSkill[ 3 ] = ArtefactDamage;
		skill.charstatsSkill[ 4 ] = ArtefactTime;
		skill.charstatsSkill[ 5 ] = GemsChance;
		skill.charstatsSkill[ 6 ] = GemsTime;
		skill.charstatsSkill[ 7 ] = AutoMoney;
		skill.charstatsSkill[ 8 ] = AutoClick;
		skill.clickCost = CostClick;
		skill.gemsCost = GemsUp;
		skill.clicks = LVLClicks;
		skills.Add( skill );
	}

	/// <summary>
	/// Each stat is shown as its percent distance from 1, so 1.25 and 0.75 both show as 25.00. The
	/// first nine arguments use the current stats, and the last nine use the base plus the last
	/// tier's bonus, which is the top-level value. Info therefore can use placeholders {0} to {17}.
	/// </summary>
	public string Information {
		get {
			float[] def = new float[ charstatsDef.Length ];
			float[] skill = new float[ charstatsDef.Length ];
			for ( int a = 0; a < charstats.Length; a++ ) {
				def[ a ] = Mathf.Abs( charstats[ a ] - 1 ) * 100;
				skill[ a ] = Mathf.Abs( charstatsDef[ a ] + skills[skills.Count-1].charstatsSkill[ a ] - 1 ) * 100;
			}
			return string.Format( Info , def[ 0 ].ToString( "00.00" ) , def[ 1 ].ToString( "00.00" ) , def[ 2 ].ToString( "00.00" ) , def[ 3 ].ToString( "00.00" ) , def[ 4 ].ToString( "00.00" ) , def[ 5 ].ToString( "00.00" ) , def[ 6 ].ToString( "00.00" ) , def[ 7 ].ToString( "00.00" ) , def[ 8 ].ToString( "00.00" ) ,
			   skill[ 0 ].ToString( "00.00" ) , skill[ 1 ].ToString( "00.00" ) , skill[ 2 ].ToString( "00.00" ) , skill[ 3 ].ToString( "00.00" ) , skill[ 4 ].ToString( "00.00" ) , skill[ 5 ].ToString( "00.00" ) , skill[ 6 ].ToString( "00.00" ) , skill[ 7 ].ToString( "00.00" ) , skill[ 8 ].ToString( "00.00" ) );
		}
	}

	/// <summary>
	/// Formats the base plus charstatsSkill in the same percent-from-1 form, but fills only
	/// placeholders {0} to {8}.
	/// </summary>
	public string InformationFull {
		get {
			float[] sum = new float[ charstatsDef.Length ];
			for ( int a = 0; a < charstatsDef.Length; a++ ) {
				sum[ a ] = Mathf.Abs( charstatsDef[ a ] + charstatsSkill[ a ] - 1 ) * 100;
			}
			return string.Format( Info , sum[ 0 ].ToString( "00.00" ) , sum[ 1 ].ToString( "00.00" ) , sum[ 2 ].ToString( "00.00" ) , sum[ 3 ].ToString( "00.00" ) , sum[ 4 ].ToString( "00.00" ) , sum[ 5 ].ToString( "00.00" ) , sum[ 6 ].ToString( "00.00" ) , sum[ 7 ].ToString( "00.00" ) , sum[ 8 ].ToString( "00.00" ) );
		}
	}
	
	public bool CannotAffordSkill {
		get {
			return (ulong)Moneycost > GameCore.GetCoins();
		}
	}

	public bool MaxLVL {
		get {
			return skillLVL>=lvlMax;
		}
	}

	/// <summary>
	/// DB is deldel raised to the current tier and DB3 to the next one, so DB2 is the step between
	/// them.
	/// </summary>
	public float DB {
		get {
			return Mathf.Pow( deldel , skillThisLVL );
		}
	}
	public float DB2 {
		get {
			return DB3 - DB;
		}
	}

	public float DB3 {
		get {
			return Mathf.Pow( deldel , skillThisLVL + 1 );
		}
	}

	public float scaleExp() {
		return skillLVL * skillMaxLVL;
	}

	public int skillMaxLVL = 1;

	/// <summary>
	/// Example with 3 tiers and skillLVL 1.5: skillThisLVL is 1, prices come from skills[1],
	/// gemscost is Lerp(gemsCost, 1, 0.5), so 9 becomes 5, and stats use the base plus skills[0].
	/// Stats always carry the bonus of the last completed tier, while prices come from the tier in
	/// progress.
	/// </summary>
	public void CalcCost() {
		lvlMax = skills.Count;
		skillThisLVL = Mathf.Min( (int)skillLVL , lvlMax );
		// At the top tier skillThisLVL equals lvlMax, so the index is held at lvlMax-1 to stay in
		// range.
		skilllvlNow = skills[ Mathf.Min( (int)skillThisLVL , lvlMax - 1 ) ];
		// The gem price to finish a tier falls linearly from the full gemsCost toward 1 as click
		// progress grows, and is truncated to an int.
		gemscost = (int)Mathf.Lerp( skilllvlNow.gemsCost , 1 , skillLVL % 1 );
		Moneycost = skilllvlNow.clickCost;
		if ( skillThisLVL == lvlMax ) {
				for ( int a = 0; a < charstatsDef.Length; a++ ) {
					charstats[ a ] = charstatsDef[ a ] + skilllvlNow.charstatsSkill[ a ];
				}
			} else {
			if ( skillThisLVL == 0 ) {
				for ( int a = 0; a < charstatsDef.Length; a++ ) {
					charstats[ a ] = charstatsDef[ a ];
				}
			} else {
				// The bonus is taken from the previous tier, then skilllvlNow is set back to the
				// tier in progress so that later clicks use its clicks count.
				skilllvlNow = skills[ (int)( skillThisLVL - 1 ) ];

				for ( int a = 0; a < charstatsDef.Length; a++ ) {
					charstats[ a ] = charstatsDef[ a ] + skilllvlNow.charstatsSkill[ a ];
				}
				skilllvlNow = skills[ (int)( skillThisLVL ) ];
			}
		}
	}

	public bool canBuySkillGems() {
		return ! ( MaxLVL || gemscost > GameCore.GetGems() );
	}

	public bool canBuySkillMoney() {
		return ! ( MaxLVL || CannotAffordSkill );
	}

	public bool nextlvl() {
		return skillThisLVL == lvlMax;
	}

	/// <summary>
	/// Jumps to the next whole tier: 1.5 and 1.0 both become 2, so any partial click progress is
	/// absorbed. The gem price charged is the one computed before CalcCost recalculates it.
	/// </summary>
	public void buySkill() {
		if ( gemscost > GameCore.GetGems() ) {
				Window_Controller.Instance.OpenWindow( "ShopGems" );
			} else {
				skillLVL = (int)( skillLVL + 1f );
				if ( skillLVL > lvlMax ) skillLVL = lvlMax;
				GameCore.AddGems( -gemscost );
				CalcCost();
			}
	}

	/// <summary>
	/// Each successful call adds 1/clicks of a tier; with clicks = 4, four calls complete it. bt
	/// becomes true only when that click reached the next tier, and it is left unchanged when
	/// nothing is bought.
	/// </summary>
	public void Upgrade( ref bool bt ) {
		if ( CannotAffordSkill || MaxLVL ) {
			if ( !MaxLVL ) Window_Controller.Instance.OpenWindow( "ConvertGems" );
		} else {
			skillLVL += 1f / skilllvlNow.clicks;
			GameCore.AddCoins( -Moneycost );
			// The target tier is captured before CalcCost updates skillThisLVL, so the comparison
			// below can detect the crossing.
			int nextTier = (int)( skillThisLVL + 1 );
			CalcCost();
			bt = ( (int)skillThisLVL == nextTier );
		}
	}

	public void LoadInfo( string name , string info ) {
		Name = name;
		Info = info;
	}


	public void Gift() {
		Unlocked = true;
	}


	/// <summary>
	/// Both the coin price and the gem price must be covered; the coin price is compared as an
	/// unsigned value against the coin total.
	/// </summary>
	public bool CanBuy() {
		return ( GameCore.GetCoins() >= (ulong)cost && !( GameCore.GetGems() < costGems ) );
	}

	/// <summary>
	/// On failure nothing is deducted and the character stays locked.
	/// </summary>
	public bool Buy() {
		if ( CanBuy() ) {
			GameCore.AddCoins( -cost );
			GameCore.AddGems( -costGems );
			Unlocked = true;
			return true;
		} else return false;
	}

}
