using UnityEngine;
using System;

/// <summary>
/// Each higher-level event is routed through the Event overloads. A subclass that overrides only
/// those two methods therefore receives all of them.
/// </summary>
public class BaseAnalytics {
    /// <summary>
    /// 初始化统计
    /// </summary>
    /// <param name="appId">分析平台KEy</param>
    /// <param name="channelId">渠道ID</param>
    /// <param name="installRefCb"></param>
    public virtual void InitAnalytics(string appId, string channelId, Action<eInstallRef, string> installRefCb) {}

    /// <summary>
    /// 发送自定义事件
    /// </summary>
    /// <param name="s1">事件名</param>
    public virtual void Event(string s1) {}

    /// <summary>
    /// 发送自定义事件
    /// </summary>
    /// <param name="s1">事件名</param>
    public virtual void Event(string s1, string s2) {}


    /// <summary>
    /// 获得带关卡的事件名
    /// </summary>
    public virtual string GetEvtName(string s1) {
        return s1;
    }

    /// <summary>
    /// 达到关卡
    /// </summary>
    /// <param name="l">关卡ID</param>
    public virtual void AchievedLevel(int l) {
        // For example, level 12 sends Event("Level", "12").
        Event("Level", l.ToString());
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    /// <param name="money">金额</param>
    /// <param name="id">道具ID</param>
    public virtual void Purchased(float money, int id) {
        // For example, id 7 and money 4.99 give "7_4.99". The money text follows the current
        // culture's number format.
        Event("Purchased", id.ToString() + "_" + money.ToString());
    }

    /// <summary>
    /// 统计到回调Rate,star星级
    /// </summary>
    public virtual void Rate(int star) {
        Event("Rate", star.ToString());
    }

    /// <summary>
    /// 统计到评论框被触发
    /// </summary>
    public virtual void ShowRate() {
        Event("ShowRate");
    }

    /// <summary>
    /// 开始教学
    /// </summary>
    public virtual void TutorialBegin() {
        Event("TutorialBegin");
    }

    /// <summary>
    /// 结束教学
    /// </summary>
    public virtual void TutorialFinish() {
        Event("TutorialFinish");
    }

    /// <summary>
    /// Ready by default. AnalyticsManager.Event sends only to handlers that return true.
    /// </summary>
    public virtual bool IsInited() {
        return true;
    }
}
