/*
 * Sends events to Umeng Analytics, starting it with the app key and channel and turning on its
 * logging.
 */
using System.Collections.Generic;
using Umeng;
using System;

public class UmengHandler : BaseAnalytics {
    public override void InitAnalytics(string appId, string channelId, Action<eInstallRef, string> installCb) {
        Analytics.StartWithAppKeyAndChannelId(appId, channelId);
        Analytics.SetLogEnabled(true);
    }

    public override void Event(string s1) {
        Analytics.Event(s1);
    }
    
    public override void Event(string s1, string s2) {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // The parameter is keyed by the event name, so ("Level", "12") sends Level with {Level:
        // 12}.
        dict.Add(s1, s2);
        Analytics.Event(s1, dict);
    }

}
