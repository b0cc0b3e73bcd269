/*
 * Counts OnClickMiniShop events toward the integer target in valueStr and keeps no count of its
 * own. Each event reads the saved progress through QuestHandler, adds one, writes it back, then
 * checks for completion and refreshes the quest UI. Every getter reads the same saved value, so
 * each one matches what is persisted.
 */
using System;
using UnityEngine;
using System.Numerics;

public class ReviceCoinFromMarketQuest : BaseQuest
{
    public ReviceCoinFromMarketQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnClickMiniShop, OnClickMiniShop);
        base.Start(fcb);
    }

    private void OnClickMiniShop(object[] args)
    {
        // Read-modify-write; SetQuestValue also saves, so each click is stored immediately.
        QuestHandler.SetQuestValue(this.id, QuestHandler.GetQuestValue(this.id) + 1);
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
        return QuestHandler.GetQuestValue(this.id);
    }
    public override int  GetTargetValue(){
        return int.Parse(this.valueStr);
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnClickMiniShop, OnClickMiniShop);
        base.OnFinish();
    }

    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr);
        // Example: saved 3 against target "5" gives 0.6.
        return Mathf.Clamp((float)QuestHandler.GetQuestValue(this.id) / target, 0f, 1f);
    }

    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr);
        return QuestHandler.GetQuestValue(this.id) >= target;
    }


}
