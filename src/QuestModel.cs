/*
 * Keeps the player's active quests. info holds the saved progress entries, datas the quest table,
 * and currentQuests one live quest object per entry. Init starts a quest for each saved entry and
 * passes OnFinishQuest as its finish callback. Claiming a reward through GetRewardAndStartNext
 * replaces the quest with the next id from the table, and progress changes and claims are written
 * back through saveMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;
using System;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;

public class QuestModel
{
    /// <summary>
    /// Persisted state; its currentQuests list is the source the live quests are built from.
    /// </summary>
    public  QuestInfo info;
    public  List<QuestData> datas;

    public List<BaseQuest> currentQuests = new List<BaseQuest>();

    public QuestModel(QuestInfo i,List<QuestData> ds)
    {
        info = i;
        datas = new List<QuestData>(ds);
    }

    public void Init()
    {
        for (int i = 0; i < info.currentQuests.Count; i++)
        {
            this.StartQuest(info.currentQuests[i]);
        }
    }


    /// <summary>
    /// Scans every entry, so with duplicate ids the last one wins; returns null when the id is
    /// absent.
    /// </summary>
    public QuestData GetDataById(int id)
    {
        QuestData resultData = null;
        this.datas.ForEach(d =>
        {
            if(d.Id == id){
                resultData = d;
            }
        });
        return resultData;
    }

    /// <summary>
    /// Picks one past the highest id among the saved entries, then accepts it only if the table has
    /// that id. Example: entries 4 and 7 give 8; if there is no row 8 the result is -1, which ends
    /// the chain. With no entries the candidate is 0.
    /// </summary>
    public int GetNextQuestId()
    {
        List<QuestProgress> infos = new List<QuestProgress>(this.info.currentQuests);
        int nextId = 0;
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].id >= nextId)
            {
                nextId = infos[i].id + 1;
            }
        }

        for (int i = 0; i < datas.Count; i++)
        {
            if (this.datas[i].Id == nextId)
            {
                return nextId;
            }

        }

        return -1;

    }
    private bool CurrentQuestContain(int id)
    {
        foreach (var item in currentQuests)
        {
            if (item.id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear search of the live quests; throws rather than returning null, so callers must pass an
    /// id that is currently active.
    /// </summary>
    public BaseQuest  GetCurrentQuest(int id)
    {
        foreach (var item in currentQuests)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        throw new Exception("Cant find quest id:" + id);
    }
    /// <summary>
    /// The Contains check ignores callbacks from quests that are no longer in the live list.
    /// </summary>
    private void OnFinishQuest(BaseQuest quest)
    {

        if (currentQuests.Contains(quest))
        {
            // Unsubscribes the quest first, so counting events after this point no longer reach
            // it.
            quest.OnFinish();
            for (int i = 0; i < this.info.currentQuests.Count; i++)
            {
                if (this.info.currentQuests[i].id == quest.id)
                {
                    this.info.currentQuests[i].SetFinish(true);
                }
            }
            // Announces completion only while the reward is unclaimed, so a quest restored after
            // its reward was taken stays silent.
            if(this.info.GetGotReward(quest.id) == false){
                 EvtDispatcher.Trigger(Events.OnFinishQuest,quest.id);
            }
        }
    }


    public void SetGotReward (int id,bool flag){
        this.info.SetGotReward(id,flag);
    }

    public bool GetGotReward(int id){
        return this.info.GetGotReward(id);
    }

    /// <summary>
    /// Pays out only when the quest reports finished, and sets and saves the got-reward flag with
    /// it. The chain then advances either way, and the result tells whether a next quest exists.
    /// </summary>
    public bool GetRewardAndStartNext(int id,Vector3 pos){
        BaseQuest  currentQuest = this.GetCurrentQuest(id);
        if (currentQuest.IsFinish()){
            Mgr.analyMgr.Event("Data_QuestFinish_"+id);
            this.SetGotReward(id,true);
            currentQuest.GetReward(pos);
            this.SaveInfo();
        }
        return this.StartNextQuest(id);
    }

    /// <summary>
    /// When GetNextQuestId returns -1, the old quest stays live and false is returned.
    /// </summary>
    public bool StartNextQuest(int oldId)
    {
         BaseQuest  currentQuest = this.GetCurrentQuest(oldId);
        bool haveNext = false;
        int nextQuestId = this.GetNextQuestId();
        if (nextQuestId != -1)
        {
            haveNext = true;
            this.currentQuests.Remove(currentQuest);
            for (int i = 0; i < this.info.currentQuests.Count; i++)
            {
                if (this.info.currentQuests[i].id == currentQuest.id)
                {
                    this.info.currentQuests.RemoveAt(i);
                }
            }
            // The new entry starts at progress "0". It must be in info before StartQuest, because
            // counting quests read their starting value from it in Start, and SetQuestProgress
            // only updates entries that already exist.
            QuestProgress newProgress = new QuestProgress(nextQuestId, "0");
            this.info.currentQuests.Add(newProgress);
            this.StartQuest(newProgress);
        }      
        // Saves in both branches, so the claimed state is stored even at the end of the chain.
        SaveInfo();
        return haveNext;
    }
    private void StartQuest(QuestProgress progress)
    {
        // Added to currentQuests before Start so that the Contains check in OnFinishQuest accepts
        // this quest when it reports finishing.
        BaseQuest quest = this.CreateNewQuestById(progress.id);
        currentQuests.Add(quest);
        quest.Start(OnFinishQuest);

    }

    /// <summary>
    /// Maps the table's Type to a quest class. Value becomes the quest's value string, RewardNum
    /// and RewardId become the reward arguments, and an unmatched type gets a plain BaseQuest.
    /// </summary>
    public BaseQuest CreateNewQuestById(int id)
    {
        QuestData data = this.GetDataById(id); 
        switch ((eQuestType)(data.Type))
        {
            case eQuestType.ShopAchieveLv:
                return new ShopAchieveLvQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.ShopServeNum:
                return new ShopServeNumQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.TrafficLv:
                return new TrafficLvQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.UnlockShop:
                return new UnlockShopQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.UnlockSeller:
                return new UnlockSellerQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);

            case eQuestType.UnlockTown:
                return new UnlockTownQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);

            case eQuestType.ReviceCoinFromMarket:
                return new ReviceCoinFromMarketQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.DiamondUpgradeToLv:
                return new DiamondUpgradeToLvQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);

            case eQuestType.GetThiefReward:
                return new GetThiefRewardQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.GetMorePersonReward:
                return new GetMorePersonRewardQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.GetQuickProduce:
                return new GetQuickProduceQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.GetQuickSell:
                return new GetQuickSellQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.GetDoubleReward:
                return new GetDoubleRewardQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
            case eQuestType.GetQuickCoin:
                return new GetQuickCoinQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
                
            case eQuestType.GetCoin:
                return new GetCoinQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
                
                
            case eQuestType.UpgradeSellLv:
                return new UpgradeSellLvQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
                
            case eQuestType.UpgradeProduceLv:
                return new UpgradeProduceLvQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);


                
            default:
                return new BaseQuest(id, data.QuestText, data.Type, data.Value, data.RewardNum, data.RewardId);
        }

    }


    /// <summary>
    /// Every entry with a matching id is updated and saved; an id without an entry changes and
    /// saves nothing.
    /// </summary>
    public void SetQuestProgress(int id, BigInteger value)
    {
        for (int i = 0; i < info.currentQuests.Count; i++)
        {
            if (info.currentQuests[i].id == id)
            {
                info.currentQuests[i].SetProgress(value);
                this.SaveInfo();
            }
        }
    }

    /// <summary>
    /// The first matching entry wins; returns 0 when the id has no entry.
    /// </summary>
    public BigInteger GetQuestProgress(int id)
    {
        for (int i = 0; i < info.currentQuests.Count; i++)
        {
            if (info.currentQuests[i].id == id)
            {
                return info.currentQuests[i].GetProgress();
            }
        }

        return 0;
    }
    void SaveInfo()
    {
        Mgr.saveMgr.Save<QuestInfo>(this.info);
    }

}
