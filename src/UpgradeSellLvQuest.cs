/*
 * A quest that finishes once either sell type of a shop reaches a target level. valueStr holds the
 * shop id and the target, separated by a comma. Each sell level change re-checks IsFinish and
 * calls the finish callback, and OnFinish removes that listener.
 */
using System;
using System.Linq;
using System.Numerics;
using UnityEngine;

public class UpgradeSellLvQuest : BaseQuest
{
    public UpgradeSellLvQuest(int i, string qt,int typeInt,string value, string reward, int rType)
        :base(i,qt,typeInt,value,reward,rType)
    {
        
    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnSellSecLvChange, OnSellSecLvChange);
        base.Start(fcb);
    }
    void OnSellSecLvChange(params object[] args)
    {
        // Any shop's sell level change triggers the check, since the event arguments are not read.
        if (IsFinish())
        {
            if (onFinishCb != null)
            {
                onFinishCb(this);
            }
        }
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnSellSecLvChange, OnSellSecLvChange);
        base.OnFinish();
    }

    public override BigInteger GetCurrentValue()
    {
        int shopId = int.Parse(valueStr.Split(',')[0]);
        int sellLv0 = SaveStatic.GetShopSellLv(shopId, 0) + 1;
        int sellLv1 = SaveStatic.GetShopSellLv(shopId, 1) + 1;
        // Both saved levels count from zero, and the higher of the two plus one is the quest's
        // value; for example, levels 2 and 4 give 5.
        int currentLv = Mathf.Max(sellLv0, sellLv1);
        return currentLv;
    }

    public override int GetTargetValue()
    {
        return int.Parse(valueStr.Split(',')[1]);
    }

    public override string GetInfoTxt()
    {
        string shopName = SaveStatic.GetShopModelById(int.Parse(valueStr.Split(',')[0])).GetName();
        return string.Format(base.GetInfoTxt(), shopName, GetTargetValue().ToString());
    }
    public override float GetProgress()
    {
        int shopId = int.Parse(valueStr.Split(',')[0]);
        int target = int.Parse(valueStr.Split(',')[1]);
        int sellLv0 = SaveStatic.GetShopSellLv(shopId, 0) + 1;
        int sellLv1 = SaveStatic.GetShopSellLv(shopId, 1) + 1;
        // Example: levels 0 and 1 with target 4 give max(1, 2) / 4 = 0.5.
        return Mathf.Clamp((float)Mathf.Max(sellLv0,sellLv1) / (float)target,0f,1f);
    }

    public override bool IsFinish()
    {
        int shopId = int.Parse(valueStr.Split(',')[0]);
        int target = int.Parse(valueStr.Split(',')[1]);
        int sellLv0 = SaveStatic.GetShopSellLv(shopId, 0) + 1;
        int sellLv1 = SaveStatic.GetShopSellLv(shopId, 1) + 1;
        return Mathf.Max(sellLv0, sellLv1) >= target;
    }
}
