/*
 * Fades the sprite from color[0] to color[1] over timeOn, holds it for live, fades back over
 * timeOff, then deactivates the object. Every enable restarts the cycle through Reset.
 */
using UnityEngine;

public class artefactControlEffect : MonoBehaviour {
	public SpriteRenderer spr;
	public float live = 10;
	float Tlive = 10;
	public float timeOff = 5;
	public float timeOn = 5;
	public Color[] color = new Color[ 2 ];

	private void OnEnable() {
		Reset();
	}

	public void Reset() {
		Tlive = 0;
		// Each reset shortens the hold by timeOn+timeOff, but never below their sum: with timeOn
		// and timeOff of 5, a live of 25 becomes 15, then 10, then stays at 10.
		live = Mathf.Max( live - timeOff - timeOn, timeOff + timeOn );
		if ( spr != null ) {
			spr.color = color[ 0 ];
		}
	}

	public void Off() {
		gameObject.SetActive( false );
	}

	public void On() {
		gameObject.SetActive( true );
	}

	void FixedUpdate() {
		if ( Tlive < timeOn ) {
			if ( spr != null ) {
				spr.color = Color.Lerp( color[ 0 ], color[ 1 ], Mathf.Clamp01( Tlive / timeOn ) );
			}
		} else {
			// Between timeOn and timeOn+live the colour is left at its last value, which holds
			// color[1].
			if ( Tlive > timeOn + live ) {
				if ( spr != null ) {
					spr.color = Color.Lerp( color[ 1 ], color[ 0 ], Mathf.Clamp01( ( Tlive - timeOn - live ) / timeOff ) );
				}
			}
		}
		if ( Tlive < timeOn + live + timeOff ) {
			Tlive+=Time.fixedDeltaTime;
		} else Off();
	}

}
