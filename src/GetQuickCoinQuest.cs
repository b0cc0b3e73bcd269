/*
 * Counts OnQuickCoin events until the count reaches the target parsed from valueStr. Start seeds
 * the count from QuestHandler and subscribes. Each event increments the count, saves it, checks
 * for completion and refreshes the quest UI, and OnFinish unsubscribes.
 */
using System;
using UnityEngine;
using System.Numerics;

public class GetQuickCoinQuest : BaseQuest
{
    /// <summary>
    /// Starts from the saved value, which is 0 for a quest with no progress entry.
    /// </summary>
    public BigInteger quickCoinNum = 0;
    public GetQuickCoinQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        this.quickCoinNum = QuestHandler.GetQuestValue(this.id);
        EvtDispatcher.AddListener(Events.OnQuickCoin, OnQuickCoin);
        base.Start(fcb);
    }

    private void OnQuickCoin(object[] args)
    {
        this.quickCoinNum++;
        QuestHandler.SetQuestValue(this.id, this.quickCoinNum);
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }

    public override BigInteger GetCurrentValue()
    {
        return quickCoinNum;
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
        EvtDispatcher.RemoveListener(Events.OnQuickCoin, OnQuickCoin);
        base.OnFinish();
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        // Example: target "20" and 5 events gives 0.25; int.Parse throws if valueStr is not a
        // whole number.
        return Mathf.Clamp((float)this.quickCoinNum / target, 0f, 1f);
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);
        return this.quickCoinNum >= target;
    }


}
