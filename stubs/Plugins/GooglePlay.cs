// Stand-in for the Google Play services plug-in (sign-in and achievements) and its SA.Common namespaces.
using System;
using System.Collections.Generic;

namespace SA.Common.Models
{
    public class Result { public bool IsSucceeded = true; }
}

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance => instance ??= new T();
    }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    bool connected;
    public void Connect()
    {
        // Sign-in succeeds at once here, with no prompt. The real plug-in goes through the Google
        // Play sign-in flow, which can fail or be cancelled.
        connected = true;
        Console.WriteLine("[GooglePlay] Connect: signed in");
    }
    public static bool CheckState() => Instance.connected;
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public readonly List<string> UnlockedAchievements = new List<string>();
    public void UnlockAchievementById(string achievementId)
    {
        UnlockedAchievements.Add(achievementId);
        Console.WriteLine("[GooglePlay] UnlockAchievementById: " + achievementId);
    }
}
