/*
 * Counts OnDoubleReward events toward a target parsed from valueStr. Start loads the saved count
 * through QuestHandler and subscribes; each event adds one, saves the new count, fires the finish
 * callback once the target is reached, and asks the quest UI to refresh. OnFinish unsubscribes, so
 * events after completion are no longer counted.
 */
using System;
using UnityEngine;
using System.Numerics;

public class GetDoubleRewardQuest : BaseQuest
{
    /// <summary>
    /// Kept in step with the saved progress entry; QuestHandler.GetQuestValue yields 0 when no
    /// entry exists for this id.
    /// </summary>
    public BigInteger doubleRewardNum = 0;
    public GetDoubleRewardQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        this.doubleRewardNum = QuestHandler.GetQuestValue(this.id);
        EvtDispatcher.AddListener(Events.OnDoubleReward, OnDoubleReward);
        base.Start(fcb);
    }

    private void OnDoubleReward(object[] args)
    {
        this.doubleRewardNum++;
        QuestHandler.SetQuestValue(this.id, this.doubleRewardNum);
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        // Example: with valueStr "10" and 4 events, 4/10 gives 0.4; counts past the target clamp
        // to 1.
        return Mathf.Clamp((float)this.doubleRewardNum / target, 0f, 1f);
    }
    public override string GetInfoTxt()
    {
        return string.Format( base.GetInfoTxt(), GetTargetValue().ToString());
    }
    public override BigInteger GetCurrentValue()
    {
        return this.doubleRewardNum;
    }
    public override int  GetTargetValue()
    {
        return int.Parse(this.valueStr);
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnDoubleReward, OnDoubleReward);
        base.OnFinish();
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);   
        return this.doubleRewardNum >= target;
    }


}
