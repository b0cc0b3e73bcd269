/*
 * Ties one rewarded video unit id to a handler and reports the result of each Show through
 * one-shot callbacks. The constructor subscribes to the handler's reward and close events, and
 * Dispose unsubscribes. Show stores the callbacks and plays the ad if it is ready; otherwise it
 * calls both at once with false. A reward or close event for this id runs the stored callbacks,
 * clears them, and starts the next load.
 */
using UnityEngine;
using System;

public class RewardVideoADUnit : ADUnit
{

    public System.Action<bool> onReceiveRewardCb;
    public System.Action onCloseCb;

    public RewardVideoADUnit(BaseADHandler hdr, string id) : base(hdr, id)
    {
        handler.AddRewardReceivedCb(OnRewardReceive);
        handler.AddRewardVideoCloseCb(OnADClose);
    }

    public override void Dispose()
    {
        base.Dispose();
        handler.RemoveRewardReceivedCb(OnRewardReceive);
        handler.RemoveCloseCb(OnADClose);
    }

    //监听奖励事件。
    void OnRewardReceive(string id, bool flag)
    {
        if (id.Equals(unitId))
        {
            if (onReceiveRewardCb != null)
            {
                onReceiveRewardCb(flag);
                // Clearing it stops the close event that follows a reward from also reporting
                // false, so each Show gets one reward answer.
                onReceiveRewardCb = null;
            }
            Doload();
        }
    }

    //监听广告关闭的事件。
    void OnADClose(string id)
    {
        if (id.Equals(unitId))
        {
            // Still set here only if no reward event for this id came first, so the caller
            // receives false.
            if (onReceiveRewardCb != null)
            {
                onReceiveRewardCb(false);
                onReceiveRewardCb = null;
            }

            if (onCloseCb != null)
            {
                onCloseCb();
                onCloseCb = null;
            }
            Doload();
        }
    }

    //当广告准备好后，派发，激励视频准备就绪事件
    protected override void OnLoaded(string id, bool flag)
    {
        if (unitId.Equals(id))
        {
            // Failed loads and other unit ids raise no ready event.
            if (flag)//如果加载成功
            {
                SupportBehavior.inst.AddCbAfter(0.0f, () =>
                {
                    EvtDispatcher.Trigger(Events.OnRewardVideoReady, true);
                }, true);
            }
        }
    }

    //预加载激励视频广告
    public override void Preload()
    {
        if (!handler.IsRewardADReady(this.unitId))
        {
            Doload();
        }
    }
    void Doload()
	{
		base.Preload();
		Debug.Log("=============================================RewardVideoUnit_Log" + handler.GetType() + ":preload!");
		handler.PreLoadRewardVideoAD(unitId);
	}

    public override bool IsReady()
    {
        Debug.Log("=============================================RewardVideoUnit_Log" + handler.GetType() + ":isready!" + handler.IsRewardADReady(this.unitId));
        if (!handler.IsRewardADReady(this.unitId))
        {
            return false;
        }
        return true;
    }


	public void Show(Action<bool> onReceiveRewardCb, Action onCloseCb)
	{
		Debug.Log("=============================================Mopub_Log:show!isready?:" + handler.IsRewardADReady(unitId));
        if (IsReady())
        {
            this.onCloseCb = onCloseCb;
            this.onReceiveRewardCb = onReceiveRewardCb;
            handler.ShowRewardVideoAD(this.unitId);
        }
        else
        {
            // Not ready: the reward callback gets false and then the close callback runs; unlike
            // the stored callbacks, these are called without a null check.
            onReceiveRewardCb(false);
            onCloseCb();
        }
    }
}
