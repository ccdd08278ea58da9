/*
 * Every frame, squashes Bubble's x and y scale in opposite phase and swings ADS around z by up to
 * ZAngle degrees, both driven by cosines of Time.time.
 */
using UnityEngine;

public class bubbleAnim : MonoBehaviour {
	public Transform Bubble;
	public Transform ADS;
	public float Scaled = 15;
	public float ZAngle = 15;
	public float timeScaler = 1.5f;
	public float timeScalerAngle = 0.5f;
	void Start () {
	
	}

	void Update () {
		// With Scaled 15 each axis swings between about 0.933 and 1.067, so one axis grows while
		// the other shrinks.
		Bubble.localScale = new Vector3( 1 - Mathf.Cos( Time.time * timeScaler ) / Scaled, 1 + Mathf.Cos( Time.time * timeScaler ) / Scaled, 1 );
		ADS.localRotation = Quaternion.Euler( new Vector3( 0, 0, ZAngle * Mathf.Cos( Time.time * timeScalerAngle ) ) );
	}
}
