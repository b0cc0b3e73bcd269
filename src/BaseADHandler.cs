/*
 * Defines the common base that ad backends derive from. Init stores the banner, interstitial and
 * reward unit ids along with an init callback. Four listener lists hold the load, show, reward and
 * close events: the Add methods skip a delegate already present, and the Remove methods detach
 * one. A backend reports an event by calling a Trigger method, which invokes each listener in
 * subscription order with the unit id. The preload, show, close and readiness methods are virtual
 * hooks that a subclass overrides.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Values start at 100, so BOTTOM is 100 and CENTER is 101 when cast to int.
/// </summary>
public enum eBannerADPosition
{
    BOTTOM = 100,CENTER,
}

public class BaseADHandler : MonoBehaviour {

    public bool isInited = false;

    /// <summary>
    /// Listener lists filled by the Add methods and walked by the Trigger methods; each receives
    /// the unit id and the bool flag passed to the trigger.
    /// </summary>
    public List<Action<string,bool>> adShowCbs = new List<Action<string, bool>>();
    public List<Action<string,bool>> adLoadedCbs = new List<Action<string,bool>>();
    public List<Action<string,bool>> adRewardReceiveCbs = new List<Action<string, bool>>();
    public List<Action<string>> videoAdCloseCbs = new List<Action<string>>();
    
    public List<string> bannerUnits;
    public List<string> interstitialUnits;
    public List<string> rewardUnits;

    public List<ADUnit> ads = new List<ADUnit>();

    public Action onInitCb;

    /// <summary>
    /// Each unit list is copied, so later edits to the caller's lists do not reach this handler; a
    /// null list makes the List constructor throw.
    /// </summary>
    public virtual void Init(List<string> bUnits, List<string> iUnits,List<string> rUnits,Action initCb)
    {
        bannerUnits = new List<string>(bUnits);
        interstitialUnits = new List<string>(iUnits);
        rewardUnits = new List<string>(rUnits);
        onInitCb = initCb;
    }

    //这里是订阅方法，上面的List<Action<string,bool>> adShowCbs 是触发方法.
    public virtual void AddShownCb(Action<string,bool> cb)
    {
        // Delegate equality compares target and method, so subscribing the same method of the same
        // object twice keeps one entry, and it fires once per trigger.
        if(!adShowCbs.Contains(cb))
        {
            adShowCbs.Add(cb);
        }
    }
    public virtual void AddLoadedCb(Action<string,bool> cb)
    {
        if(!adLoadedCbs.Contains(cb))
        {
            adLoadedCbs.Add(cb);
        }
    }
    public virtual void AddRewardReceivedCb(Action<string,bool> cb)
    {
        if(!adRewardReceiveCbs.Contains(cb))
        {
            adRewardReceiveCbs.Add(cb);
        }
    }
    public virtual void AddRewardVideoCloseCb(Action<string> cb)
    {
        if(!videoAdCloseCbs.Contains(cb))
        {
            videoAdCloseCbs.Add(cb);
        }
    }

    public virtual void RemoveShownCb(Action<string,bool> cb)
    {
        adShowCbs.Remove( cb);
    }
    public virtual void RemoveLoadedCb(Action<string,bool> cb)
    {
        adLoadedCbs.Remove( cb);
    }
    public virtual void RemoveRewardReceivedCb(Action<string,bool> cb)
    {
        adRewardReceiveCbs.Remove( cb);
    }
    public virtual void RemoveCloseCb(Action<string> cb)
    {
        videoAdCloseCbs.Remove( cb);
    }


    //----------------------------  event triger.start! ----------------------------
    public virtual void TriggerAdLoad(string unitId,bool flag)
    {
        // Loops by index against the live Count, so a listener added during this pass is also
        // invoked in the same pass.
        for (int i = 0; i < adLoadedCbs.Count; i++)
        {
            adLoadedCbs[i](unitId,flag);
        }
    }

    public virtual void TriggerAdShow(string unitId,bool flag)
    {
        for (int i = 0; i < adShowCbs.Count; i++)
        {
            adShowCbs[i](unitId,flag);
        }
    }
    public virtual void TriggerAdClose(string unitId)
    {
        for (int i = 0; i < videoAdCloseCbs.Count; i++)
        {
            videoAdCloseCbs[i](unitId);
        }
    }

    public virtual void TriggerAdReceiveReward(string unitId,bool flag)
    {
        for (int i = 0; i < adRewardReceiveCbs.Count; i++)
        {
            adRewardReceiveCbs[i](unitId,flag);
        }
    }
    //----------------------------  event triger.end! ----------------------------


    public virtual bool IsInited()
    {
        return true;
    }

    //预加载激励广告（视频）
    public virtual void PreLoadRewardVideoAD(string unitId)
    {
    }

    //预加载插屏广告
    public virtual void PreLoadInterstitialAD(string unitId)
    {
    }

    public virtual void CloseBannerAD(string unitId)
    {
    }

    //显示激励广告（视频）
    public virtual void ShowRewardVideoAD(string unitId)
    {
    }

    //显示banner广告
    public virtual void ShowBannerAD(eBannerADPosition pos, string unitId)
    {
    }

    //显示插屏广告
    public virtual void ShowInterstitialAD(string unitId)
    {
    }

    //激励广告是否准备就绪
    public virtual bool IsRewardADReady(string unitId)
    {
        // Subclasses must override this and IsInterstitialADReady, because the unit classes call
        // both from Preload, IsReady and Show, and this base version throws.
        throw new Exception("Not Impl!");
    }

    //插屏广告是否准备就绪
    public virtual bool IsInterstitialADReady(string unitId)
    {
        throw new Exception("Not Impl!");
    }


    public virtual void Dispose()
    {
    }
}
