/*
 * Holds one quest's settings as strings and numbers, plus the finish callback. Start stores the
 * callback and calls it at once if the quest is already done. Subclasses override IsFinish,
 * progress and value. GetReward parses the reward text and raises a coin or diamond animation
 * event at a world position.
 */
using CFramework;
using System;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;
using UnityEngine;

public class BaseQuest
{
    public int id;
    public string valueStr;
    public string questStr;
    public eQuestType questType;
    public string rewardNumStr;
    public int rewardType;
    public Action<BaseQuest> onFinishCb;
    public BaseQuest(int i,string questT, int typeInt, string value, string reward, int rType)
    {
        id = i;
        questStr = questT;
        valueStr = value;
        // typeInt is cast straight to eQuestType, with no range check.
        questType = (eQuestType)typeInt;
        rewardNumStr = reward;
        rewardType = rType;
    }
    public virtual void Start(Action<BaseQuest> fcb)
    {
        onFinishCb = fcb;
        if (IsFinish())
        {
            onFinishCb?.Invoke(this);
        }
    }
    public virtual string GetInfoTxt()
    {
        // The localization key is the prefix followed by the enum member's name.
        return Mgr.localizationMgr.GetStr("QuestPanel_Info_" + questType.ToString());
    }
    public virtual bool IsFinish()
    {
        return false;
    }
    public virtual void OnFinish()
    {
        // Clearing the callback stops later events from reporting the finish again.
        onFinishCb = null;
    }
    public virtual float GetProgress()
    {
        return 0;
    }
    public virtual BigInteger GetCurrentValue()
    {
        return 0;
    }
    public virtual int GetTargetValue()
    {
        return 0;
    }
    public void GetReward(Vector3 pos)
    {
        switch (rewardType)
        {
            case (int)eQuestRewardType.Coin:
                {
                    // Coin rewards parse as BigInteger, but diamond rewards parse as int and throw
                    // on values outside int range; other reward types do nothing.
                    BigInteger rewardCoin = BigInteger.Parse(rewardNumStr);
                    EvtDispatcher.Trigger(Events.OnCoinAnim, pos, rewardCoin);                    
                    break;
                }
            case (int)eQuestRewardType.Diamond:
                {
                    int rewardDiamond = int.Parse(rewardNumStr);
                    EvtDispatcher.Trigger(Events.OnDiamondAnim, pos, rewardDiamond);
                    break;
                }
        }
    }
}
