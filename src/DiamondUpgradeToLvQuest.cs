/*
 * Counts upgrades bought in the diamond shop: each OnDiamondShopItemLvChange adds 1 to the quest
 * value stored in QuestHandler. The quest is done once that count reaches the target parsed from
 * valueStr.
 */
using CFramework;
using System;
using System.Numerics;
using UnityEngine;

public class DiamondUpgradeToLvQuest : BaseQuest
{

    public DiamondUpgradeToLvQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        // Subscribing before the finish check lets a quest already done at start stop listening
        // in OnFinish.
        EvtDispatcher.AddListener(Events.OnDiamondShopItemLvChange, OnDiamondShopItemLvChange);
        base.Start(fcb);
    }
    private void OnDiamondShopItemLvChange(object[] args)
    {
        // Every event counts as one, whatever item changed and by how many levels.
        BigInteger add = 1;
        QuestHandler.SetQuestValue(id, QuestHandler.GetQuestValue(id) + add);
        if (IsFinish())
        {
            onFinishCb?.Invoke(this);
        }
        // The UI refresh fires after each event, whether or not the quest just finished.
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }
    public override string GetInfoTxt()
    {
        int target = GetTargetValue();
        // The target fills the {0} slot of the localized text.
        return string.Format(base.GetInfoTxt(), target.ToString());
    }
    public override BigInteger GetCurrentValue()
    {
        return QuestHandler.GetQuestValue(id);
    }
    public override int GetTargetValue()
    {
        return int.Parse(valueStr);
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnDiamondShopItemLvChange, OnDiamondShopItemLvChange);
        base.OnFinish();
    }

    public override bool IsFinish()
    {

        int target = int.Parse(valueStr);
        // The cast to int throws when the stored BigInteger is outside int range.
        int current = (int)QuestHandler.GetQuestValue(id);
        return current >= target;
    }

    public override float GetProgress()
    {
        int target = int.Parse(valueStr);
        int current = (int)QuestHandler.GetQuestValue(id);
        // Example: 3 of 5 gives 0.6; counts beyond the target clamp to 1.
        return Mathf.Clamp(current/(float)target, 0, 1);
    }
}
