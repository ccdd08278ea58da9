/*
 * Shows lifetime statistics in the localized template named by txt. Play time is the saved total
 * plus seconds since startup, formatted as days, hours, minutes and seconds, followed by counters
 * scaled with getLongSmall and the star count. The text is built in Awake and rebuilt every frame
 * in Update.
 */
using UnityEngine;
using System;

public class stateText : MeshLangText {
	void Awake() {
		ulong timegame = GameCore.all_time_in_game + (ulong)Time.time;
		// For 90061 seconds: 90061/60 = 1501 and 1501/60 = 25, giving 25/24 = 1 day, 25%24 = 1
		// hour, 1501%60 = 1 minute and 90061%60 = 1 second, shown as "1d 1h 1m 1s".
		TimeSpan tm = new TimeSpan( (int)( ( ( timegame / 60 ) / 60 ) / 24 ) ,(int)( ( ( ( timegame ) / 60 ) / 60 ) % 24 ) , (int)( ( ( timegame ) / 60 ) % 60 ) ,(int)( ( timegame ) % 60 ) );
		// The template receives the time string as {0}, then clicks, money, gems, broken rocks,
		// artefacts and stars as {1} to {6}.
		Tmsh.text = string.Format( GameCore.GetLangHash( txt ) ,
			String.Format( "{0}d {1}h {2}m {3}s" , tm.Days , tm.Hours , tm.Minutes , tm.Seconds ) ,
		GameCore.getLongSmall( GameCore.all_click , 1000000 ) ,
		 GameCore.getLongSmall( GameCore.all_money , 1000000 ) ,
		GameCore.getLongSmall( GameCore.all_gems , 1000000 ) ,
		 GameCore.getLongSmall( GameCore.all_broke_rocks , 1000000 ) ,
		GameCore.getLongSmall( GameCore.all_artefacts , 1000000 ),
		GameCore.all_stars);
	}
	void Update() {
		ulong timegame = GameCore.all_time_in_game+(ulong)Time.time;
		TimeSpan tm = new TimeSpan( (int)(((timegame / 60) / 60)/24) , (int)(((((timegame) / 60) / 60))%24), (int)((( (timegame)/60))%60) , (int)((timegame)%60) );
		Tmsh.text = string.Format( GameCore.GetLangHash( txt ) ,
			String.Format( "{0}d {1}h {2}m {3}s", tm.Days,  tm.Hours, tm.Minutes, tm.Seconds) ,
			GameCore.getLongSmall( GameCore.all_click , 1000000 ) ,
			 GameCore.getLongSmall( GameCore.all_money , 1000000 ) ,
			GameCore.getLongSmall(GameCore.all_gems, 1000000),
			 GameCore.getLongSmall(GameCore.all_broke_rocks, 1000000),
			GameCore.getLongSmall( GameCore.all_artefacts , 1000000 ),
			GameCore.all_stars );
	}
}
