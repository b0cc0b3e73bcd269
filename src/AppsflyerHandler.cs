/*
 * Starts AppsFlyer with the key and the app identifier, then sends ATT_START; its other analytics
 * calls reach only the empty base methods.
 */
using UnityEngine;
using System;

public class AppsflyerHandler : BaseAnalytics {
    public override void InitAnalytics(string appId, string channelId, Action<eInstallRef, string> installRefCb) {

        AppsFlyer.setAppsFlyerKey(appId);
        AppsFlyer.setIsDebug(true);
        AppsFlyer.setAppID(Application.identifier);
        AppsFlyer.init(appId, "AppsFlyerTrackerCallbacks");

        AppsFlyer.trackRichEvent("ATT_START", null);
    }

}
