/*
 * Draws a Show button while a Reporter exists and is hidden. Clicking it adds ReporterGUI so the
 * reporter gets drawn, and marks the reporter as shown, which hides the button.
 */
using UnityEngine;

public class TestReporter : MonoBehaviour
{
	public int logTestCount = 1000;
	
	int currentLogTestCount;
	Reporter reporter;
	GUIStyle style;

	void Start ()
	{
		Application.runInBackground = true;
		reporter = FindObjectOfType(typeof(Reporter)) as Reporter;
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.white;
		style.wordWrap = true;
	}

	void Update ()
	{

	}

	void OnGUI ()
	{
		if (reporter && !reporter.show)
		{
			if (GUI.Button(new Rect(Screen.width/2 - 120f,5, 240f, 60f), ("Show")))
			{
				gameObject.AddComponent<ReporterGUI>();
				reporter.show = true;
	   		}
		}
	}
}
