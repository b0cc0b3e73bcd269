/*
 * Completes once SaveStatic.GetPersonLv reaches the integer target in valueStr. Nothing is counted
 * or saved here. Each OnTownPersonNumChange event rechecks the live value, fires the finish
 * callback when the target is met, and refreshes the quest UI.
 */
using System;
using UnityEngine;
using GameCommon;

public class TrafficLvQuest : BaseQuest
{
    public TrafficLvQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnTownPersonNumChange, OnTownPersonNumChange);
        base.Start(fcb);
    }

    private void OnTownPersonNumChange(object[] args)
    {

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
    public override System.Numerics.BigInteger GetCurrentValue()
    {
        // Reports the live level, not a stored count.
        return SaveStatic.GetPersonLv();
    }
    public override int  GetTargetValue(){
        return int.Parse(this.valueStr);
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnTownPersonNumChange, OnTownPersonNumChange);
        base.OnFinish();
    }

    public override float GetProgress()
    {
        int current = SaveStatic.GetPersonLv();
        int target = int.Parse(this.valueStr);
        // Example: level 3 against target "6" gives 0.5; values above the target clamp to 1.
        return Mathf.Clamp((float)current / target, 0f, 1f);
    }

    public override bool IsFinish()
    {
        int current = SaveStatic.GetPersonLv();
        int target = int.Parse(this.valueStr);
        // Uses >=, so reaching or passing the target both count.
        return current >= target;
    }


}
