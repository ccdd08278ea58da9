using UnityEngine;

public class LessonCave : MonoBehaviour {
	public TextAsset LessonRocks;
	public Sprite[] spriteID;
	public bool firstHit = true, firstRock = true, findArtefact = true;

	// Hands the rock change on to the lesson's steps: mode 0 a rock loaded, mode 1 a shift.
	public void RockListener(RockData d) {
		if (d.mode == 0) TutEvent.Send("RockLoad_" + d.rockSel);
		else if (d.mode == 1) TutEvent.Send("RockShift_" + d.rockSel);
	}
}
