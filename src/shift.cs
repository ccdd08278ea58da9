/*
 * After a click, raises the material float "_S" from 0 by spd.x per second until it passes End,
 * then stops. Enabling or disabling the object resets it to 0.
 */
using UnityEngine;

public class shift : MonoBehaviour {
	public GameObject obj;
	Material mat;
	public Vector2 spd;
	public float fl;
	public float End;
	public bool isplay;
	void Start () {
		fl = 0;
		if ( mat == null ) {
			if ( obj ) {
				// Reading Renderer.material gives this renderer its own material instance, so
				// changing "_S" does not affect other objects that share the asset.
				mat = obj.GetComponent<Renderer>().material;
			} else mat = GetComponent<Renderer>().material;
		}
	}
	void OnEnable() {
		fl = 0;
		if ( mat == null ) {
			if ( obj ) {
				mat = obj.GetComponent<Renderer>().material;
			} else mat = GetComponent<Renderer>().material;
		} else {
			mat.SetFloat( "_S", fl );
			isplay = false;
		}
	}
	void OnDisable() {
		fl = 0;
		if ( mat != null ) {
			mat.SetFloat( "_S", fl );
			isplay = false;
		}
	}
	void Update () {
		if ( isplay ) {
			fl += spd.x * Time.deltaTime;
			mat.SetFloat( "_S", fl );
			// fl is reset to 0, but "_S" keeps its last value, just above End, until the next
			// click or disable.
			if ( fl > End ) {
				fl = 0;
				isplay = false;
			}
		}
	}

	void OnMouseUpAsButton() {
		isplay = true;
	}
}
