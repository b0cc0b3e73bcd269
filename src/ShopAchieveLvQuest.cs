/*
 * Completes when a given shop reaches a target level, reading the level from SaveStatic rather
 * than counting anything itself. valueStr holds "shopId,targetLevel". Every shop level change
 * rechecks completion and refreshes the quest UI until OnFinish unsubscribes.
 */
using System;
using GameCommon;
using UnityEngine;

public class ShopAchieveLvQuest : BaseQuest
{
    public ShopAchieveLvQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnShopLvChange, OnShopLvChange);
        base.Start(fcb);
    }

    private void OnShopLvChange(object[] args)
    {
   
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnShopLvChange, OnShopLvChange);
        base.OnFinish();
    }
    public override System.Numerics.BigInteger GetCurrentValue()
    {
        string[] o = this.valueStr.Split(',');
        return SaveStatic.GetShopLv(int.Parse(o[0]));
    }
    public override int GetTargetValue()
    {
        string[] o = this.valueStr.Split(',');
        return int.Parse(o[1]);
    }
    public override string GetInfoTxt()
    {
        string str = this.valueStr.Split(',')[0];
        string name = SaveStatic.GetShopModelById(int.Parse(str)).GetName();
        // The format string gets the shop name as {0} and the target level as {1}.
        return string.Format( base.GetInfoTxt(), name,GetTargetValue().ToString());

    }
    public override float GetProgress()
    {
        string[] o = this.valueStr.Split(',');
        int shopId = int.Parse(o[0]);
        int targetLv = int.Parse(o[1]);
        int currentLv = SaveStatic.GetShopLv(shopId);
        // Example: valueStr "3,5" with shop 3 at level 2 gives 2/5 = 0.4.
        return Mathf.Clamp((float)currentLv / targetLv, 0f, 1f);
    }
    public override bool IsFinish()
    {
        string[] o = this.valueStr.Split(',');
        int shopId = int.Parse(o[0]);
        int targetLv = int.Parse(o[1]);
        int currentLv = SaveStatic.GetShopLv(shopId);
        // Compares with >=, so a shop already at or above the level counts as done on the next
        // change event.
        return currentLv >= targetLv;
    }


}
