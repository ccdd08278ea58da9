/*
 * Calls the static makeText of Android's Toast class with the text and seconds.
 */
using UnityEngine;

public static class AndroidToast {
	public static void ShowToastNotification(string text, int seconds) {
		AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
		toast.CallStatic("makeText", text, seconds);
	}
}
