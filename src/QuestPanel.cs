/*
 * Lists the current quests as rows copied from a hidden template and lets the player claim
 * finished ones. Rows are rebuilt from QuestHandler on open, on OnRefreshQuestUI and after each
 * claim; Close removes the listener and the mask that Init added.
 */
using System.Collections.Generic;
using System.Numerics;
using CFramework;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// The active quests, one row each with its text, progress and reward; Get pays a finished
/// quest's reward and starts the next one.
/// </summary>
public class QuestPanel : UIObject
{
    public QuestPanelCom m_panel;
    private List<GameObject> items = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<QuestPanelCom>();
        m_panel.prefabItem.gameObject.SetActive(false);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        EvtDispatcher.AddListener(Events.OnRefreshQuestUI, OnRefreshQuestUI);
        Mgr.uiMgr.AddMask(this);
        Refresh();
    }

    private void OnRefreshQuestUI(object[] args)
    {
        Refresh();
    }

    private void Refresh()
    {
        // Destroys the rows of the previous pass, so each refresh starts from an empty list.
        items.ForEach(i => GameObject.Destroy(i));
        items.Clear();
        foreach (BaseQuest q in QuestHandler.GetCurrentQuest())
        {
            GameObject go = GameObject.Instantiate(m_panel.prefabItem.gameObject, m_panel.prefabItem.transform.parent);
            go.SetActive(true);
            items.Add(go);
            bool isDiamond = q.rewardType == (int)eQuestRewardType.Diamond;
            // Diamond rewards are shown as stored; any other reward text is parsed as a
            // BigInteger, which throws on text that is not a whole number.
            string reward = isDiamond ? q.rewardNumStr : BigInteger.Parse(q.rewardNumStr).GetNumStr();
            QuestItemCom item = go.GetComponent<QuestItemCom>();
            item.Set(q.id, q.IsFinish(), QuestHandler.GetQuestHasGotReward(q.id), q.questStr, q.GetInfoTxt(), reward, isDiamond, OnClickGet);
            // Progress is a fraction: 0.456 becomes (int)45.6 = 45, shown as 45%.
            item.SetProgress((int)(q.GetProgress() * 100) + "%", q.GetProgress());
        }
    }

    private void OnClickGet(int id, Vector3 pos)
    {
        // Redraws straight after the claim, without waiting for an event.
        QuestHandler.GetRewardAndStartNext(id, pos);
        Refresh();
    }

    private void OnClickClose()
    {
        Mgr.uiMgr.Close<QuestPanel>();
    }

    public override void Close()
    {
        EvtDispatcher.RemoveListener(Events.OnRefreshQuestUI, OnRefreshQuestUI);
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }
}
