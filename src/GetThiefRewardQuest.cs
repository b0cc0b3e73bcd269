/*
 * Counts OnThiefReward events toward the integer target in valueStr. The count comes from the
 * saved progress entry when the quest starts. Each event adds one, saves it through QuestHandler,
 * checks completion with IsFinish and then refreshes the quest UI. Removing the listener in
 * OnFinish ends the counting.
 */
using System;
using UnityEngine;
using System.Numerics;

public class GetThiefRewardQuest : BaseQuest
{
    public BigInteger thiefNum = 0;
    public GetThiefRewardQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        this.thiefNum = QuestHandler.GetQuestValue(this.id);
        EvtDispatcher.AddListener(Events.OnThiefReward, OnThiefReward);
        base.Start(fcb);
    }

    private void OnThiefReward(object[] args)
    {
        this.thiefNum++;
        // Persisted right away, so the count survives a restart.
        QuestHandler.SetQuestValue(this.id, this.thiefNum);
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }

    public override BigInteger GetCurrentValue()
    {
        return thiefNum;
    }
    public override int GetTargetValue()
    {
        return int.Parse(valueStr);
    }
    public override string GetInfoTxt()
    {
        return string.Format( base.GetInfoTxt(), GetTargetValue().ToString());

    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnThiefReward, OnThiefReward);
        base.OnFinish();
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        // Example: 1 event with target "4" gives 0.25.
        return Mathf.Clamp((float)this.thiefNum / target, 0f, 1f);
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);
        return this.thiefNum >= target;
    }


}
