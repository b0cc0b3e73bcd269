/*
 * Tallies OnQuickSell events against a whole-number target read from valueStr. Start reloads the
 * tally from the saved progress entry, and it is written back after every event, so it carries
 * across sessions. When it reaches the target the finish callback is invoked, and a quest UI
 * refresh follows each event. OnFinish unsubscribes.
 */
using System;
using UnityEngine;
using System.Numerics;

public class GetQuickSellQuest : BaseQuest
{
    public BigInteger quickSellNum = 0;
    public GetQuickSellQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        this.quickSellNum = QuestHandler.GetQuestValue(this.id);
        EvtDispatcher.AddListener(Events.OnQuickSell, OnQuickSell);
        base.Start(fcb);
    }

    private void OnQuickSell(object[] args)
    {
        this.quickSellNum++;
        QuestHandler.SetQuestValue(this.id, this.quickSellNum);
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }

    public override BigInteger GetCurrentValue()
    {
        return quickSellNum;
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
        EvtDispatcher.RemoveListener(Events.OnQuickSell, OnQuickSell);
        base.OnFinish();
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        // Example: 6 sells with target "8" gives 0.75.
        return Mathf.Clamp((float)this.quickSellNum / target, 0f, 1f);
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);
        // Done as soon as the tally equals or exceeds the target.
        return this.quickSellNum >= target;
    }


}
