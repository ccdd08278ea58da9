/*
 * A countdown: UpTime sets the current and start values, Update subtracts fixedDeltaTime, and Done
 * reports zero or below.
 */
using UnityEngine;

[System.Serializable]
public class TimerBuild {
	public float timer=0;
	public float Stimer=1;
	
	public void UpTime(float time){
		timer=Stimer=time;
	}
	
	public bool Done(){
		return timer<=0;
	}
	
	public void Update(){
		if (timer>0)
			timer-=Time.fixedDeltaTime;
	}
	
}
