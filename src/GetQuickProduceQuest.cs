/*
 * Counts OnQuickProduce events toward the integer target in valueStr and mirrors the count into
 * the saved quest entry. Start loads the count and subscribes. Each event adds one, saves it,
 * invokes the finish callback once count >= target, then triggers OnRefreshQuestUI. OnFinish
 * removes the listener so later events are ignored.
 */
using System;
using UnityEngine;
using System.Numerics;

public class GetQuickProduceQuest : BaseQuest
{
    public BigInteger quickProduceNum = 0;
    public GetQuickProduceQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        this.quickProduceNum = QuestHandler.GetQuestValue(this.id);
        EvtDispatcher.AddListener(Events.OnQuickProduce, OnQuickProduce);
        base.Start(fcb);
    }

    private void OnQuickProduce(object[] args)
    {
        this.quickProduceNum++;
        QuestHandler.SetQuestValue(this.id, this.quickProduceNum);
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }
    public override string GetInfoTxt()
    {
        return string.Format( base.GetInfoTxt(), GetTargetValue().ToString());
    }
    public override BigInteger GetCurrentValue()
    {
        return quickProduceNum;
    }
    public override int  GetTargetValue()
    {
        return int.Parse(valueStr);
    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnQuickProduce, OnQuickProduce);
        base.OnFinish();
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        // Example: 3 of target "12" gives 0.25; past the target the value clamps at 1.
        return Mathf.Clamp((float)this.quickProduceNum / target, 0f, 1f);
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);
        // The BigInteger count compares with the int target directly.
        return this.quickProduceNum >= target;
    }


}
