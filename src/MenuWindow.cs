/*
 * Drives a settings menu. Awake fills the inherited text fields from localisation keys in txt.
 * Each toggle flips a GameCore flag, and turning vibration on vibrates once as feedback.
 * FixedUpdate eases each toggle icon's colour a tenth of the way toward color[0] when on or
 * color[1] when off: spriteRend[0] for music, [1] for sound and [2] for vibration.
 */
using UnityEngine;

public class MenuWindow : WindowControl {

	// Use this for initialization
	void Awake () {
        for (int i = 0; i < buildText.Length; i++)
		{
            buildText[i].text = GameCore.GetLangHash(txt[i]);
		}
    }
    
    public void ReText(){
        
    }

    void OpenURL()
    {
        GameCore.OpenURL();
    }

    //SettingsButton
    void SendSoundOnOff(){
        GameCore.sounds_on = !GameCore.sounds_on;
    }

    void SendMusicOnOff()
    {
        GameCore.music_on = !GameCore.music_on;
    }

    void SendVibroOnOff()
    {
        GameCore.vibro_on = !GameCore.vibro_on;
        if (GameCore.vibro_on)
        {
            Handheld.Vibrate();
        }
    }

    //================================
	void ShareButton(){
       
	}
	
    void Update()
    {
        
    }
    void FixedUpdate () {
        Color col;
        
        if (GameCore.sounds_on){ col = color[0]; } else { col = color[1]; }
        spriteRend[1].color = spriteRend[1].color + ((col - spriteRend[1].color) / 10f);

        if (GameCore.music_on) { col = color[0]; } else { col = color[1]; }
        spriteRend[0].color = spriteRend[0].color + ((col - spriteRend[0].color) / 10f);

        if (GameCore.vibro_on) { col = color[0]; } else { col = color[1]; }
        spriteRend[2].color = spriteRend[2].color + ((col - spriteRend[2].color) / 10f);
    }
}
