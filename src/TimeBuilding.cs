/*
 * Turns a build timer into countdown text: UpdateNotTick stores the seconds, rounded up, and Show
 * writes them, or an empty string once the timer is done.
 */
using UnityEngine;

[System.Serializable]
public class TimeBuilding {
    public TimerBuild timerBuild;
    public TextMesh text;
    string left = string.Empty;

    public void UpdateNotTick() {
        int s = Mathf.CeilToInt(timerBuild.timer);
        // From one hour upward the text is h:mm:ss, so 3725.2 gives 1:02:06; below an hour it is
        // m:ss, so 90.5 gives 1:31.
        left = s >= 3600 ? string.Format("{0}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60)
                         : string.Format("{0}:{1:00}", s / 60, s % 60);
    }

    public void Show() {
        if (text != null) text.text = timerBuild == null || timerBuild.Done() ? string.Empty : left;
    }
}
