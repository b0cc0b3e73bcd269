/*
 * Tracks how many OnMorePerson events occur against the integer target in valueStr. Start restores
 * the running count from the saved progress entry; each event bumps it, saves it and compares it
 * with the target. When the target is met the finish callback fires, and the quest UI is told to
 * refresh either way. OnFinish drops the subscription.
 */
using System;
using UnityEngine;
using System.Numerics;

public class GetMorePersonRewardQuest : BaseQuest
{

    public BigInteger morePersonRewardNum = 0;
    public GetMorePersonRewardQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        this.morePersonRewardNum = QuestHandler.GetQuestValue(this.id);
        EvtDispatcher.AddListener(Events.OnMorePerson, OnMorePerson);
        base.Start(fcb);
    }

    private void OnMorePerson(object[] args)
    {
        this.morePersonRewardNum++;
        // Saving before the finish check keeps the stored count current even if the callback
        // retires this quest.
        QuestHandler.SetQuestValue(this.id, this.morePersonRewardNum);
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        return Mathf.Clamp((float)this.morePersonRewardNum / target, 0f, 1f);
    }
    public override BigInteger GetCurrentValue()
    {
        return this.morePersonRewardNum;
    }
    public override string GetInfoTxt()
    {
        return string.Format( base.GetInfoTxt(), GetTargetValue().ToString());
    }
    public override int  GetTargetValue()
    {
        return int.Parse(this.valueStr);
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnMorePerson, OnMorePerson);
        base.OnFinish();
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);   
        return this.morePersonRewardNum >= target;
    }


}
