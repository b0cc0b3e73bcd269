/*
 * A yes-or-no quest that is done when the town with the id in valueStr is unlocked. Each
 * OnCurrentTownIdChange event rechecks it and fires the finish callback. The values are 1 or 0
 * against a target of 1.
 */
using System;
using UnityEngine;
using GameCommon;
using System.Numerics;

public class UnlockTownQuest : BaseQuest
{
    public UnlockTownQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        EvtDispatcher.AddListener(Events.OnCurrentTownIdChange, OnCurrentTownIdChange);
        base.Start(fcb);
    }

    private void OnCurrentTownIdChange(object[] args)
    {
        if (this.IsFinish())
        {
            this.onFinishCb?.Invoke(this);
        }
    }
    public override string GetInfoTxt()
    {
        int id = int.Parse(this.valueStr);
        string key = SaveStatic.GetTownById(id).GetName();
        // The town's GetName result is a localization key, which is turned into display text
        // before formatting.
        string name = Mgr.localizationMgr.GetStr(key);
        return string.Format( base.GetInfoTxt(), name);
    }

    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnCurrentTownIdChange, OnCurrentTownIdChange);
        base.OnFinish();
    }
    public override BigInteger GetCurrentValue()
    {
        return IsFinish() ? 1 : 0;
    }
    public override int GetTargetValue()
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
        // Read from the town's own state; no progress entry is used.
        return SaveStatic.GetTownById(id).Unlocked();
    }


}
