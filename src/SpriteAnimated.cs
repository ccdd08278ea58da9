using UnityEngine;

public class SpriteAnimated : MonoBehaviour {
	public SpriteRenderer spriteR;
	private float frame;
	public Sprite[] selfsprite;
	public float speed=15f;
	public bool Loop=true;
	private bool actived;
	
	public void SetFrame(int f){
		frame = f;
	}
	
	public Sprite GetFrame(float time){
		// Advances speed frames per second; with speed 15 and a 0.02 s step, 0.3 frames are added
		// per call.
		frame += speed * time;
		
		if (Loop)
			frame=frame%selfsprite.Length;
		else
			if (frame>=selfsprite.Length)
				frame=selfsprite.Length-1;
		
		return selfsprite[(int)frame];
	}
	
	void Start () {
		actived=true;
	}
	
	void FixedUpdate () {
		if (actived)
			spriteR.sprite = GetFrame(Time.fixedDeltaTime);
	}
}
