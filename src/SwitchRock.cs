/*
 * A clickable switch that loads the rock at rockSel+num, and hides its collider and renderer
 * whenever that index falls outside 0..UE.
 */
using UnityEngine;

public class SwitchRock : MonoBehaviour {
	private AudioSource Asrc;
	public AudioClip[] sndMove;
	public GamePlayScript rockObj;
	public int num;

	void Start () {
		Asrc=GameCore.ASource;	
	}
	
	void OnMouseDown(){
		// Range(0,99) gives 0..98, so dividing by 50 picks clip 0 for 0..49 and clip 1 for 50..98.
		Asrc.PlayOneShot(sndMove[Random.Range(0,99)/50]);
		rockObj.Load(GameCore.rockSel+num);
	}
	
	void FixedUpdate () {
		if (GameCore.rockSel+num<0 || GameCore.rockSel+num>rockObj.UE)
		{
			if (GetComponent<Collider>())
				GetComponent<Collider>().enabled=false;
			
			if (GetComponent<Renderer>())
				GetComponent<Renderer>().enabled=false;
		} else {
			if (GetComponent<Collider>())
				GetComponent<Collider>().enabled=true;
			
			if (GetComponent<Renderer>())
				GetComponent<Renderer>().enabled=true;
		}
	}
}
