// Stand-in for the Google Mobile Ads demo script (banner ads): switching its object on and off shows and hides the banner.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript Instance;
    void Awake() => Instance = this;
    void OnEnable() => System.Console.WriteLine("[Ads] banner shown");
    void OnDisable() => System.Console.WriteLine("[Ads] banner hidden");
}
