using UnityEngine;

public class Ramp_Spike : MonoBehaviour {
    public SpriteRenderer mysprite;
    build mybuild;
	// Use this for initialization
	void Start () {
        mybuild = GameCore.GetBuild("Mill");
    }
	
	// Update is called once per frame
	void Update () {
        mysprite.enabled = (mybuild.GetLVL() > 0);
	}
}
