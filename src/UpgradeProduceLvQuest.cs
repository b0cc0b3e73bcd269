/*
 * A quest that finishes once a shop's produce speed level reaches a target. valueStr holds the
 * shop id and the target, separated by a comma. Each produce speed level change re-checks IsFinish
 * and calls the finish callback, and OnFinish removes that listener.
 */
using System;
using System.Numerics;

public class UpgradeProduceLvQuest : BaseQuest
{
    public UpgradeProduceLvQuest(int i, string qt, int typeInt, string value, string reward, int rType)
       : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnProduceSpeedLvChange, OnProduceSpeedLvChange);
        base.Start(fcb);
    }
    void OnProduceSpeedLvChange(params object[] args)
    {
        // Any shop's change triggers the check, since the event arguments are not read.
        if(IsFinish()){
            if (onFinishCb != null)
            {
                onFinishCb(this);
            }
        }
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnProduceSpeedLvChange, OnProduceSpeedLvChange);
        base.OnFinish();
    }

    public override BigInteger GetCurrentValue()
    {
        // The saved level counts from zero, so one is added; for example, valueStr "3,5" with
        // saved level 4 gives 5, which meets the target.
        return SaveStatic.GetShopProduceSpeedLv(int.Parse(valueStr.Split(',')[0])) + 1;
    }

    public override int GetTargetValue()
    {
        return int.Parse(valueStr.Split(',')[1]);
    }

    public override string GetInfoTxt()
    {
        string shopName = SaveStatic.GetShopModelById(int.Parse(valueStr.Split(',')[0])).GetName();
        return string.Format(base.GetInfoTxt(),shopName, GetTargetValue().ToString());
    }
    public override float GetProgress()
    {
        int shopId = int.Parse(valueStr.Split(',')[0]);
        int target = int.Parse(valueStr.Split(',')[1]);
        // Example: saved level 1 and target 5 give 2 / 5 = 0.4, clamped to the range 0 to 1.
        return UnityEngine.Mathf.Clamp((float)(SaveStatic.GetShopProduceSpeedLv(shopId)+1) / (float)target,0f,1f);
    }
    public override bool IsFinish()
    {
        int shopId = int.Parse(valueStr.Split(',')[0]);
        int target = int.Parse(valueStr.Split(',')[1]);
        return SaveStatic.GetShopProduceSpeedLv(shopId) +1>= target;
    }
}
