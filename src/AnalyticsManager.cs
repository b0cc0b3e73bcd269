/*
 * Fans every analytics call out to a list of BaseAnalytics handlers, built in the constructor from
 * an Umeng handler and an AppsFlyer handler. Init must run before events are sent, because it
 * loads signupDays, which the one-argument Event attaches as a parameter, and it starts each
 * handler with its key. Install referrer and campaign are stored only when a handler invokes the
 * SetInstallRef callback it was given. AddWatchTime turns the daily rewarded-ad count into
 * milestone events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnalyticsManager : IMgr {
    private const string UMENG_CHANNELID = "google play";

    private UmengHandler umengHandler;
    private AppsflyerHandler appsflyerHandler;

    private int signupDays;

    private static AnalyticsManager analyticsManager;

    private eInstallRef installRef = eInstallRef.None;
    private string campaign = "";


    private List<BaseAnalytics> analyticses = new List<BaseAnalytics>();

    public AnalyticsManager() {
        umengHandler = new UmengHandler();
        appsflyerHandler = new AppsflyerHandler();
        // Events reach the handlers in this list order.
        analyticses.AddRange(new List<BaseAnalytics>{umengHandler, appsflyerHandler});
    }

    public void Init() {
        // Until Init runs this stays 0, so any event sent earlier carries Day_0.
        signupDays = SignupUtils.GetSignupDays();

        umengHandler.InitAnalytics("YOUR_UMENG_APP_KEY", "", SetInstallRef);
        appsflyerHandler.InitAnalytics("YOUR_APPSFLYER_DEV_KEY", "", SetInstallRef);

        if (IsPad()) {
            Debug.Log("Is Pad!" + Screen.dpi + " size:" + Mathf.Sqrt(Screen.width * Screen.width +Screen.height * Screen.height) / Screen.dpi);
        }
    }

    bool IsPad() {
        // Screen diagonal in inches, computed as pixels over dpi. For example, 1920x1080 at 320
        // dpi gives about 2203 / 320 ≈ 6.88, so it counts as a pad.
        return Mathf.Sqrt(Screen.width * Screen.width +
                    Screen.height * Screen.height) / Screen.dpi >=6.5f;
    }


    public bool IsInited() {
        return true;
    }

    public bool CanSkip() {
        return true;
    }

    public void Dispose() {}

    private void SetInstallRef(eInstallRef _installRef, string _campaign) {
        this.installRef = _installRef;
        this.campaign = _campaign;
    }

    public string GetCampaign() {
        return campaign;
    }

    public eInstallRef GetInstallRef() {
        return this.installRef;
    }

    #region 事件接口

    /// <summary>
    /// 发送自定义事件
    /// </summary>
    /// <param name="s1">统计的自定义事件名称</param>
    public void Event(string s1) {

        // Handlers that report not inited are skipped. The name goes out with Day_N as its
        // parameter, so signupDays 3 sends (s1, "Day_3").
        for (int i = 0; i < analyticses.Count; i++) {
            if (analyticses[i].IsInited()) {
                analyticses[i].Event(s1, "Day_"+signupDays);
            }
        }
    }

    /// <summary>
    /// 发送事件，带一个参数
    /// </summary>
    /// <param name="s1">事件名</param>
    /// <param name="s2">参数</param>
    /// <param name="isYB">是否是独有的事件</param>
    public void Event(string s1, string s2, bool isYB = false) {
        for (int i = 0; i < analyticses.Count; i++) {
            if (analyticses[i].IsInited()) {
                // With isYB set, a handler whose type name contains FirebaseHandler gets one
                // flattened event, so ("Buy", "Gem") becomes zzBuy_Gem. Every other handler gets
                // the two-part event.
                if (isYB && analyticses[i].GetType().ToString().IndexOf("FirebaseHandler")>=0) {
                    analyticses[i].Event("zz"+s1 + "_" + s2);
                } else {
                    analyticses[i].Event(s1, s2);
                }
            }
        }
    }

    
    public void TutorialStart() {
        // Unlike the Event methods, this loop and the ones below call every handler without
        // checking IsInited.
        for (int i = 0; i < analyticses.Count; i++) {
            analyticses[i].TutorialBegin();
        }

    }

    /// <summary>
    /// 教育完成事件
    /// </summary>
    public void TutorialFinish() {
        for (int i = 0; i < analyticses.Count; i++) {
            analyticses[i].TutorialFinish();
        }
    }

    public void Purchased(float money, int id) {
        for (int i = 0; i < analyticses.Count; i++) {
            analyticses[i].Purchased(money, id);
        }
    }

    /// <summary>
    /// 完成关卡事件
    /// </summary>
    public void AchievedLevel(int l) {
        for (int i = 0; i < analyticses.Count; i++) {
            analyticses[i].AchievedLevel(l);
        }
    }

    /// <summary>
    /// 应用评分事件
    /// </summary>
    public void Rate(int star) {
        for (int i = 0; i < analyticses.Count; i++) {
            analyticses[i].Rate(star);
        }
    }


    /// <summary>
    /// 显示评论框事件
    /// </summary>
    public void ShowRate() {
        for (int i = 0; i < analyticses.Count; i++) {
            analyticses[i].ShowRate();
        }
    }

    /// <summary>
    /// 看完一个广告的时候调用 今日累计看完5 10 15次视频的时间
    /// </summary>
    public void AddWatchTime() {
        int watchNumber = PlayerStatic.GetTodayWatchRewardADCount();
        DateTime date = PlayerStatic.GetInstallGameDate();
        TimeSpan tspan = TimeUtils.GetTimeSub(DateTime.Now, date);
        // A milestone only counts while fewer than 6 hours have passed since the stored install
        // date.
        bool isThisPastHours = tspan.TotalHours < 6;

        // Only exact counts fire. A count of 10 at 3 hours after install sends Watch10ADToday,
        // while 11, or 10 at 7 hours, sends nothing.
        if (watchNumber == 5 && isThisPastHours) {
            Event("Watch5ADToday");
        } else if (watchNumber == 10 && isThisPastHours) { //分别在5 10 15次的时候各一个标记
            Event("Watch10ADToday");
        } else if (watchNumber == 15 && isThisPastHours) {
            Event("Watch15ADToday");
        }
    }
    #endregion

}
