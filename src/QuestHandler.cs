/*
 * Static entry point to a single shared QuestModel. Init rebuilds the model from the saved
 * QuestInfo and the quest table, and the other methods forward to it. Every call other than Init
 * relies on Init having run, since model starts null.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;

public class QuestHandler
{
    public static QuestModel model;
    public static void Init()
    {
        // A town change builds the model again: the old model's live quests stop listening first.
        model?.currentQuests.ForEach(q => q.OnFinish());
        model = new QuestModel(Mgr.saveMgr.Load<QuestInfo>(), Mgr.protoMgr.GetData().m_QuestData);
        model.Init();
    }


    /// <summary>
    /// Returns a new list, so callers can iterate it while the model swaps quests; the quest
    /// objects themselves are shared with the model.
    /// </summary>
    public static List<BaseQuest> GetCurrentQuest()
    {
        return new List<BaseQuest>(model.currentQuests);
    }
    public static List<QuestProgress> GetCurrentProgress()
    {
        return new List<QuestProgress>(model.info.currentQuests);
    }

    /// <summary>
    /// Throws when no live quest has this id.
    /// </summary>
    public static BaseQuest GetQuestById(int id)
    {
        return model.GetCurrentQuest(id);
    }
    public static bool  GetRewardAndStartNext(int id,Vector3 pos)
    {
        return model.GetRewardAndStartNext(id,pos);
    }
    public static void SetQuestValue(int id, BigInteger value)
    {
        model.SetQuestProgress(id, value);
    }
    public static BigInteger GetQuestValue(int id)
    {
        return model.GetQuestProgress(id);
    }

    public static void SetQuestHasGotReward(int id,bool flag){
        model.SetGotReward(id,flag);
    }
    public static bool  GetQuestHasGotReward(int id){
        return model.GetGotReward(id);
    }
}
