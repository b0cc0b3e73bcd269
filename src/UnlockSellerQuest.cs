/*
 * A yes-or-no quest: it is done when the shop whose id is in valueStr has exactly two sellers, as
 * SaveStatic reports. Each OnSellerNumChange event rechecks it and refreshes the UI. The progress
 * and current value are 1 or 0 against a fixed target of 1.
 */
using System;
using UnityEngine;
using System.Numerics;
using GameCommon;

public class UnlockSellerQuest : BaseQuest
{
    public UnlockSellerQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnSellerNumChange, OnSellerNumChange);
        base.Start(fcb);
    }

    private void OnSellerNumChange(object[] args)
    {
       
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }
    public override string GetInfoTxt()
    {
        int shopId = int.Parse(this.valueStr);
        string name = SaveStatic.GetShopModelById(shopId).GetName();
        // The format string takes only the shop name.
        return string.Format( base.GetInfoTxt(), name);
    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnSellerNumChange, OnSellerNumChange);
        base.OnFinish();
    }
    public override BigInteger GetCurrentValue()
    {
        return IsFinish() ? 1 : 0;
    }
    public override int  GetTargetValue()
    {
        return 1;
    }

    public override float GetProgress()
    {
        return IsFinish() ? 1 : 0;
    }

    public override bool IsFinish()
    {
        int shopId = int.Parse(this.valueStr);
        // Uses equality, not >=: a seller count other than 2 reads as unfinished.
        return SaveStatic.GetShopSellerNum(shopId) == 2;
    }


}
