/*
 * Counts coins gained since the quest started, ignoring spending. Start loads the stored gain from
 * QuestHandler and records the current coin total. Each OnCoinChange adds only increases over that
 * record and saves the sum.
 */
using CFramework;
using System;
using System.Numerics;
using UnityEngine;

public class GetCoinQuest : BaseQuest
{
    private BigInteger addCoin = 0;
    private BigInteger currentCoin = 0;
    public GetCoinQuest(int i, string qt, int typeInt, string value, string reward, int rType) : base(i, qt, typeInt, value, reward, rType)
    {

    }
    public override void Start(Action<BaseQuest> fcb)
    {
        addCoin = QuestHandler.GetQuestValue(id);
        currentCoin = SaveStatic.GetCoin();
        EvtDispatcher.AddListener(Events.OnCoinChange, OnCoinChange);
        base.Start(fcb);
    }
    private void OnCoinChange(object[] args)
    {
        // Example: record 100, coins now 250, gain rises by 150; a later drop to 200 adds nothing
        // and only moves the record to 200.
        if (currentCoin < SaveStatic.GetCoin())
        {
            addCoin += (SaveStatic.GetCoin() - currentCoin);
            QuestHandler.SetQuestValue(id, addCoin);
        }
        // The cap comes after the save, so the stored value can exceed the target while the
        // in-memory gain is capped.
        if (addCoin > GetTargetValue())
        {
            addCoin = GetTargetValue();
        }
        currentCoin = SaveStatic.GetCoin();
        if (IsFinish())
        {
            onFinishCb?.Invoke(this);
        }
        EvtDispatcher.Trigger(Events.OnRefreshQuestUI);
    }
    public override float GetProgress()
    {
        BigInteger target = BigInteger.Parse(valueStr);
        return Mathf.Clamp(NumberUtils.DivideToFloat(addCoin, target), 0, 1);
    }
    public override string GetInfoTxt()
    {

        // The target is passed as long for number formatting.
        return string.Format(base.GetInfoTxt(), StringUtils.GetNumStr((long)GetTargetValue()));
    }
    public override BigInteger GetCurrentValue()
    {
        return addCoin;
    }
    public override int GetTargetValue()
    {
        // Parses as int, so a target outside int range throws here even though IsFinish parses it
        // as BigInteger.
        return int.Parse(valueStr);
    }
    public override void OnFinish()
    {
        EvtDispatcher.RemoveListener(Events.OnCoinChange, OnCoinChange);
        base.OnFinish();
    }

    public override bool IsFinish()
    {
        BigInteger target = BigInteger.Parse(valueStr);
        return addCoin >= target;
    }
}
