// Stand-ins for the Umeng and AppsFlyer analytics SDKs and the UniLocalNotification plug-in. No
// service is reached: each call is recorded (and logged), notifications are kept until cancelled.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng {
    public static class Analytics {
        public static readonly List<string> events = new List<string>();
        public static string appKey { get; private set; }
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Analytics.appKey = appKey; }
        /// <summary>
        /// An empty body in this stub; the Umeng SDK turns its own log on or off.
        /// </summary>
        public static void SetLogEnabled(bool enabled) { }
        public static void Event(string eventId) { events.Add(eventId); Debug.Log("Umeng event " + eventId); }
        /// <summary>Recorded as "id key=value,...".</summary>
        public static void Event(string eventId, Dictionary<string, string> attributes) {
            string e = eventId;
            if (attributes != null) foreach (var kv in attributes) e += (e == eventId ? " " : ",") + kv.Key + "=" + kv.Value;
            events.Add(e);
            Debug.Log("Umeng event " + e);
        }
    }
}

public static class AppsFlyer {
    public static readonly List<string> events = new List<string>();
    public static string devKey { get; private set; }
    public static string appId { get; private set; }
    public static void setAppsFlyerKey(string key) { devKey = key; }
    public static void setIsDebug(bool debug) { }
    public static void setAppID(string id) { appId = id; }
    public static void init(string key, string callbackObject) { devKey = key; }
    /// <summary>
    /// Only the name is recorded and the values are dropped, whereas AppsFlyer sends them with the
    /// event.
    /// </summary>
    public static void trackRichEvent(string eventName, Dictionary<string, string> values) {
        events.Add(eventName);
        Debug.Log("AppsFlyer event " + eventName);
    }
}

public static class UniLocalNotification {
    public class Scheduled {
        public int delaySec;
        public string message, title;
    }
    public static readonly List<Scheduled> scheduled = new List<Scheduled>();
    public static bool initialized { get; private set; }
    public static void Initialize() { initialized = true; }
    public static bool IsLocalNotificationPermitted() { return true; }
    public static void Register(int delaySec, string message, string title) {
        scheduled.Add(new Scheduled { delaySec = delaySec, message = message, title = title });
    }
    public static void CancelAll() { scheduled.Clear(); }
}
