/*
 * A yes-or-no quest that is done when the shop with the id in valueStr reports IsOpen.
 * OnUnlockShop events recheck it and fire the finish callback. The current value and progress are
 * 1 or 0 against a target of 1.
 */
using System;
using UnityEngine;
using System.Numerics;
using GameCommon;

public class UnlockShopQuest : BaseQuest
{
    public UnlockShopQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnUnlockShop, OnUnlockShop);
        base.Start(fcb);
    }

    private void OnUnlockShop(object[] args)
    {
       
        // Only the finish callback runs here; this handler triggers no OnRefreshQuestUI.
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
    }
    public override string GetInfoTxt()
    {
        int id = int.Parse(this.valueStr);
        string name = SaveStatic.GetShopModelById(id).GetName();
        return string.Format( base.GetInfoTxt(), name);
    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnUnlockShop, OnUnlockShop);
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
        int id = int.Parse(this.valueStr);
        // The state comes from the shop model on each call; nothing is stored by the quest.
        return SaveStatic.GetShopModelById(id).IsOpen();
    }


}
