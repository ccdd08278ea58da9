/*
 * One shop price entry. The constructor takes the cached price from PlayerPrefs under Name, or
 * falls back to the localized text for Name. SetParam takes a "original:sale:percent" string,
 * stores the original price back into PlayerPrefs and turns on sale mode when the percent is
 * between 1 and 99. The ToTextMesh overloads then write the label, the price with the currency
 * icon, and the colours into the given text meshes.
 */
using UnityEngine;
using System;

public class CostBuy {
	public CostBuy(string Name, string NameBuy, string NameCost, Color colororig, Color colorsale) {
		name = Name;
		costOrig = PlayerPrefs.GetString(Name,GameCore.GetLangHash( Name ));
		// The localized NameBuy text is a template: {0} receives the NameCost text and {1} the
		// "ShopCout" text.
		InfoCost =	String.Format( GameCore.GetLangHash( NameBuy ), GameCore.GetLangHash( NameCost ), GameCore.GetLangHash( "ShopCout" ) );
		icoland = GameCore.GetLangHash( "IcoLand" );
		colorOrig = colororig;
		colorSale = colorsale;
	}

	Color colorOrig;
	Color colorSale;
	bool Sale = false;
	string name=string.Empty;
	string costOrig=string.Empty;
	string costSale=string.Empty;
	string percent=string.Empty;
	string InfoCost=string.Empty;
	string icoland=string.Empty;

	/// <summary>
	/// The Sale parameter is a text mesh that shadows the flag field, which is why the flag is read
	/// as this.Sale; obj is shown only during a sale.
	/// </summary>
	public void ToTextMesh(ref TextMesh Info, ref TextMesh Sale,ref TextMesh Perc,ref GameObject obj) {
		Info.text = InfoCost;
		if ( this.Sale ) {
			Info.color=colorSale;
			Sale.text=costSale+" "+icoland;
			Perc.text=percent;
			obj.SetActive(true);
			} else {
			Info.color=colorOrig;
			Sale.text=costOrig+" "+icoland;
			obj.SetActive(false);
			}
		}
		public void ToTextMesh(ref TextMesh Info, ref TextMesh Sale) {
		Info.text = InfoCost;
		if ( this.Sale ) {
			Info.color=colorSale;
			Sale.text=costSale+" "+icoland;
			} else {
			Info.color=colorOrig;
			Sale.text=costOrig+" "+icoland;
			}
		}

	/// <summary>
	/// For "199:149:25" the original price is 199, the sale price 149 and the sale flag is on; with
	/// "199:199:100" the flag is off. Fewer than three parts throws IndexOutOfRangeException, and a
	/// non-numeric percent throws FormatException after the original price is already saved.
	/// </summary>
	public void SetParam(string date) {
		if ( date.Contains( "NULL" ) ) {
			return;
		}
		string[] param = date.Split( new char[]{ ':' } );
		costOrig=param[0];
		PlayerPrefs.SetString( name , costOrig );
		costSale=param[1];
		percent=param[2];
		if ( int.Parse( percent )<100 && int.Parse( percent ) > 0 ) {
		Sale=true;
		} else {
			Sale=false;
		}
		}

	/// <summary>
	/// This method hides object.ToString instead of overriding it, so the name is returned only
	/// when the call goes through a CostBuy reference.
	/// </summary>
	public string ToString() {
		return name;
	}
	
}
