/*
 * Counts sales finished in one shop; valueStr holds "shopId,targetCount". The count lives in the
 * saved progress entry and is read and written through QuestHandler. Each OnFinishSell event adds
 * one when its shop id matches, and completion is checked after every sale.
 */
using System;
using GameCommon;
using UnityEngine;

public class ShopServeNumQuest : BaseQuest
{
    public ShopServeNumQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnFinishSell, OnFinishSell);
        base.Start(fcb);
    }

    private void OnFinishSell(object[] args)
    {
        // The third event argument is taken as the selling shop's id; the cast throws if it is not
        // a boxed int.
        int shopId = (int)args[2];
        string[] parts = this.valueStr.Split(',');
        int targetShopId = int.Parse(parts[0]);
        int targetNum = int.Parse(parts[1]);
        if (shopId == targetShopId)
        {
            QuestHandler.SetQuestValue(this.id, QuestHandler.GetQuestValue(this.id) + 1);
            // The UI refresh happens only when the count changed.
            EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
        }
       
        // Checked on sales from any shop, not just the target one.
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
    }
    public override System.Numerics.BigInteger GetCurrentValue()
    {
        return QuestHandler.GetQuestValue(this.id);
    }
    public override int GetTargetValue()
    {
        string[] parts = this.valueStr.Split(',');
        return int.Parse(parts[1]);
    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnFinishSell, OnFinishSell);
        base.OnFinish();
    }
    public override string GetInfoTxt()
    {
        string str = this.valueStr.Split(',')[0];
        string name = SaveStatic.GetShopModelById(int.Parse(str)).GetName();
        return string.Format( base.GetInfoTxt(), name,GetTargetValue().ToString());

    }
    public override float GetProgress()
    {
        int target = int.Parse(this.valueStr.Split(',')[1]);
        // Example: "2,10" with 4 saved sales gives 0.4.
        return Mathf.Clamp((float)QuestHandler.GetQuestValue(this.id) / target, 0f, 1f);
    }
    public override bool IsFinish()
    {
        int target = int.Parse(this.valueStr.Split(',')[1]);
        return QuestHandler.GetQuestValue(this.id) >= target;
    }


}
