/*
 * Sets each listed GameObject active or inactive as configured, either when action is called or
 * automatically each time this component is enabled with onStart set.
 */
using UnityEngine;

[System.Serializable]
public class ActionACTDEA
{
	public GameObject obj;
	public bool active;
	public void Action()
	{
		obj.SetActive(active);
	}
}

public class ActiveDeactive : MonoBehaviour {

	[SerializeField]
	public ActionACTDEA[] objects;
	public bool onStart = false;
	public void action()
	{
		foreach(ActionACTDEA a in objects)
		{
			a.Action();
		}
	}
	void OnEnable()
	{
		if(onStart)
		action();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
