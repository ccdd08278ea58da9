// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): ads are not supported on this machine.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported => false;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId) => isInitialized = true;
    }
}
