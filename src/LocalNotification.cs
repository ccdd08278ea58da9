/*
 * Keeps one persistent component that tracks scheduled local notifications by integer id and
 * passes each schedule or cancel to an Android Java class through AndroidJavaClass. Init finds or
 * creates the component, keeps it across scene loads and starts a coroutine. On every fixed
 * update, that coroutine drops the ids queued in RemoveNM and then lets each stored notification
 * check its end time. The static send and cancel methods return silently until Init has set the
 * instance. SaveNotification and LoadNotification store the map in a single PlayerPrefs string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
internal class LocalNotification : MonoBehaviour
{
    private int idnow;
    [SerializeField]
    private class notification
    {
        public int id;
        private long delay;
        public System.DateTime timeEnd;
        public string title;
        public string message;
        public bool repeat;
        private notification(int id, long delay, string title, string message, bool repeat = false)
        {
            this.id = id;
            // The end time is now plus the delay in seconds, so a delay of 60 gives an end time
            // one minute ahead.
            this.timeEnd = System.DateTime.Now.AddSeconds(delay);
            delay = (long)(this.timeEnd - System.DateTime.Now).TotalSeconds;
            this.title = title;
            this.message = message;
            this.repeat = repeat;
        }
        public static notification Inst(int id, long delay, string title, string message, bool repeat = false)
        {
            return new notification(id, delay, title, message, repeat);
        }
        public static notification Inst(int id, System.DateTime data, string title, string message, bool repeat = false)
        {
            // The gap to the target time is cast to whole seconds, which truncates toward zero, so
            // a time 90.7 s ahead becomes a 90 s delay.
            return new notification(id, (long)(data - System.DateTime.Now).TotalSeconds, title, message, repeat);
        }
        public static notification Parse(string data)
        {
            // The field order matches ToString: id, end time, title, message, repeat flag.
            string[] split = data.Split('|');
            int id = int.Parse(split[0]);
            System.DateTime data2 = System.DateTime.Parse(split[1]);
            string title = split[2];
            string message = split[3];
            bool repeat = bool.Parse(split[4]);
            return Inst(id, data2, title, message, repeat);
        }
        public void Update(System.DateTime timeNow)
        {
            // Repeating entries never expire here and stay in the map until cancelled.
            if (repeat)
                return;
            // The entry fires once its end time is at or before the given time.
            if ((this.timeEnd - timeNow).TotalSeconds <= 0)
            {
                Debug.LogWarningFormat("NOTIFICATION:{0}\n{1}", this.title, this.message);
                // The id is queued rather than removed, because the coroutine is enumerating
                // notificationID while this runs.
                instance.RemoveNM.Add(this.id);
            }
        }
        public override string ToString()
        {
            return string.Format("{0}|{1}|{2}|{3}|{4}", this.id, this.timeEnd, this.title, this.message, repeat);
        }
    }

    /// <summary>
    /// This is the Java class loaded for every send and cancel. Its static methods receive the
    /// delays in milliseconds.
    /// </summary>
    private static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
    private static string unityClass = "com.unity3d.player.UnityPlayerActivity";

    #region Private
    private Dictionary<int, notification> notificationID = new Dictionary<int, notification>();
    private List<int> RemoveNM = new List<int>();

    #endregion

    private IEnumerator NotificationCoroutine()
    {
        System.DateTime now = System.DateTime.Now;

        while (true)
        {
            // Queued removals are applied before the loop below. Ids that expire during one pass
            // are removed at the start of the next pass.
            foreach (int id in RemoveNM)
            {
                instance.notificationID.Remove(id);
            }
            RemoveNM.Clear();

            now = System.DateTime.Now;
            foreach (KeyValuePair<int, notification> not in notificationID)
            {
                not.Value.Update(now);
            }

            // The loop runs once per physics step and never ends while the component lives.
            yield return new WaitForFixedUpdate();
        }
    }

    #region Static
    private static LocalNotification instance;

    public static bool Init()
    {
        if (instance == null)
        {
            // An existing object named "Notifications" is reused if it already carries this
            // component.
            GameObject obj = GameObject.Find("Notifications");
            if (obj != null)
            {
                instance = obj.GetComponent<LocalNotification>();
            }

            if (instance == null)
            {
                instance = new GameObject("Notifications").AddComponent<LocalNotification>();
            }

            instance.StartCoroutine(instance.NotificationCoroutine());
            // Keeping the object across scene loads preserves both the map and the running
            // coroutine.
            DontDestroyOnLoad(instance.gameObject);
            return true;
        }

        return false;
    }

    #endregion

    void Awake()
    {
        // Init returns false once an instance exists, so the object holding the extra component is
        // destroyed.
        if (!Init())
        {
            Destroy(gameObject);
        }
    }

    public static void SaveNotification()
    {
        if (instance == null)
            return;

        string notificationsdata = string.Empty;
        foreach (KeyValuePair<int, notification> a in instance.notificationID)
        {
            // '?' separates records, and LoadNotification splits on the one after each record's
            // closing True or False. The trailing one is trimmed below.
            notificationsdata += a.Value.ToString() + "?";
        }

        if (notificationsdata.Length > 0)
            notificationsdata = notificationsdata.Remove(notificationsdata.Length - 1);

        PlayerPrefs.SetString("Notifications", notificationsdata);
        PlayerPrefs.Save();
    }

    public static void LoadNotification()
    {
        // Init makes sure an instance exists before entries are added to its map.
        Init();

        if (PlayerPrefs.HasKey("Notifications"))
        {
            // A '?' in a title or message is not followed by the record's end, so it stays in the
            // record. An empty saved string yields one empty record, which the check below skips.
            string[] data = System.Text.RegularExpressions.Regex.Split(PlayerPrefs.GetString("Notifications"), @"(?<=\|(?:True|False))\?");
            foreach (string a in data)
            {
                if (a.Length <= 1)
                    break;

                notification nl = notification.Parse(a);
                // Only entries whose end time is still ahead are kept, and expired ones are
                // dropped.
                if ((System.DateTime.Now - nl.timeEnd).TotalSeconds < 0)
                {
                    instance.notificationID.Add(nl.id, nl);
                }
            }

            // The stored string is cleared, so the same entries are not loaded again unless they
            // are saved again.
            PlayerPrefs.SetString("Notifications", string.Empty);
        }
    }

    private void GetIDNow(ref int id)
    {
        // A requested id is replaced if it is -1 or already in use. For example, with idnow at 0
        // and id 5 taken, the loop tries 1, and if 1 is free the id becomes 1.
        while (notificationID.ContainsKey(id) || id == -1)
        {
            idnow++;
            if (idnow >= int.MaxValue)
            {
                idnow = 0;
            }

            id = idnow;
        }
    }

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        if (instance == null)
            return;

        instance.GetIDNow(ref id);
        // Dictionary.Add throws on a duplicate key, which is why GetIDNow runs first. The adjusted
        // id is also the one passed to Java.
        instance.notificationID.Add(id, notification.Inst(id, delay, title, message));

        // The delay reaches Java in milliseconds, so 30 s becomes 30000. The colour is packed into
        // one RGB int, so (255,128,0) gives 255*65536 + 128*256 + 0 = 16744448.
        using (AndroidJavaClass notificationManager = new AndroidJavaClass(fullClassName))
            if (notificationManager != null)
                notificationManager.CallStatic("SetNotification", id, unityClass, delay * 1000, title, message, message, sound ? 1 : 0, vibrate ? 1 : 0, lights ? 1 : 0, bigIcon, "notify_icon_small", bgColor.r * 65536 + bgColor.g * 256 + bgColor.b);
    }

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        if (instance == null)
            return;

        instance.GetIDNow(ref id);
        // The repeat flag keeps the coroutine from ever expiring this entry.
        instance.notificationID.Add(id, notification.Inst(id, delay, title, message, true));

        // The timeout is also converted to milliseconds.
        using (AndroidJavaClass notificationManager = new AndroidJavaClass(fullClassName))
            if (notificationManager != null)
                notificationManager.CallStatic("SetRepeatingNotification", id, unityClass, delay * 1000, title, message, message, timeout * 1000, sound ? 1 : 0, vibrate ? 1 : 0, lights ? 1 : 0, bigIcon, "notify_icon_small", bgColor.r * 65536 + bgColor.g * 256 + bgColor.b);
    }

    public static void CancelNotification(int id)
    {
        if (instance == null)
            return;

        if (instance.notificationID.ContainsKey(id))
        {
            instance.notificationID.Remove(id);
        }

        // Java is asked to cancel the id even when no local entry matched it.
        using (AndroidJavaClass notificationManager = new AndroidJavaClass(fullClassName))
            if (notificationManager != null)
                notificationManager.CallStatic("CancelNotification", id);
    }

    public static void CancelAllNotification()
    {
        if (instance == null)
            return;

        // Keys are copied first, because CancelNotification removes entries from the dictionary
        // and that would break an enumeration over it.
        foreach (KeyValuePair<int, notification> not in instance.notificationID)
        {
            instance.RemoveNM.Add(not.Key);
        }

        foreach (int idi in instance.RemoveNM)
        {
            CancelNotification(idi);
        }

        // The queue is emptied so the coroutine does not process these ids again.
        instance.RemoveNM.Clear();
    }
}
