/*
 * Offline reward panel with three ways out. Closing grants the base coin reward. Spending 20
 * diamonds grants three times the reward. Watching a reward video, or passing via no-ad, grants
 * twice the reward. Init fills the texts, registers button and event listeners, and adds a mask.
 * Close removes the mask and the same listeners. hasCollect stops the close path from also paying
 * the base reward after a multiplied collect.
 */
using UnityEngine;
using CFramework;
using DG.Tweening;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;

public class OfflineRewardPanel : UIObject {
    public OfflineRewardPanelCom m_panel;

    public override void Init() {
        base.Init();
        m_panel = m_go.GetComponent<OfflineRewardPanelCom>();
        InitData();
        InitEvents();
        Mgr.uiMgr.AddMask(this);
    }

    public override void Close() {
        Mgr.uiMgr.CloseMask(this);
        DisopseEvents();
        base.Close();
    }

    /// <summary>
    /// Read once in InitData, so later changes to the saved value do not reach this panel.
    /// </summary>
    private BigInteger offlineReward;
    /// <summary>
    /// Set before the collect paths call OnClickClose, which skips the base coin trigger.
    /// </summary>
    private bool hasCollect;

    private void InitData() {
        offlineReward = SaveStatic.GetOfflineReward();
        m_panel.CoinTxt.text = StringUtils.GetNumStr(offlineReward);
        // Minutes shown as hours with one decimal: 150 shows "2.5".
        m_panel.OfflineHourTxt.text = (PlayerStatic.GetOfflineMins() / 60f).ToString("0.0");
        var hasScholar = SaveStatic.HasScholar();
        m_panel.hasnotBuyScholarGo.SetActive(!hasScholar);
        m_panel.hasBoughtScholarGo.SetActive(hasScholar);

        var offlineMins = PlayerStatic.GetOfflineMins();
        // Above 120 minutes the MoreThan2H strings are used, and exactly 120 still uses
        // LessThan2H. Both scholar texts are always filled, so either scholar view is ready.
        if (offlineMins > 120) {
            m_panel.ScholarNoBuyNotificationTxt.text =
                string.Format(Mgr.localizationMgr.GetStr("OfflineRewardPanelScholarMoreThan2H"), (offlineMins / 60f).ToString("0.0"));
            m_panel.ScholarHasBuyNotificationTxt.text =
                string.Format(Mgr.localizationMgr.GetStr("OfflineRewardPanelOfflineHourMoreThan2H"), (offlineMins / 60f).ToString("0.0"));
        }
        else {
            m_panel.ScholarNoBuyNotificationTxt.text =
                string.Format(Mgr.localizationMgr.GetStr("OfflineRewardPanelScholarLessThan2H"), (offlineMins / 60f).ToString("0.0"));
            m_panel.ScholarHasBuyNotificationTxt.text =
                string.Format(Mgr.localizationMgr.GetStr("OfflineRewardPanelOfflineHourLessThan2H"),
                              (offlineMins / 60f).ToString("0.0"));
        }

        // The same 20-diamond check is repeated on click before diamonds are taken.
        var hasEnoughDiamond = SaveStatic.HasEnoughDiamond(20);
        m_panel.CollectBtn.interactable = hasEnoughDiamond;
        m_panel.VideoBtn.interactable = Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD();
    }

    private void InitEvents() {
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.CollectBtn.onClick.AddListener(OnClickDiamondCollect);
        m_panel.GoScholarBtn.onClick.AddListener(OnClickGoScholar);
        m_panel.VideoBtn.onClick.AddListener(OnClickVideo);
        // Each listener added here has a matching removal in DisopseEvents, which Close calls.
        EvtDispatcher.AddListener(Events.OnRewardVideoReady, OnRewardVideoReady);
    }

    private void DisopseEvents() {
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
        m_panel.CollectBtn.onClick.RemoveListener(OnClickDiamondCollect);
        m_panel.GoScholarBtn.onClick.RemoveListener(OnClickGoScholar);
        m_panel.VideoBtn.onClick.RemoveListener(OnClickVideo);
        EvtDispatcher.RemoveListener(Events.OnRewardVideoReady, OnRewardVideoReady);
    }

    private void OnRewardVideoReady(object[] args) {
        // Expects a bool in args[0], and the cast throws otherwise.
        m_panel.VideoBtn.interactable = (bool)args[0];
    }

    private void OnClickClose() {
        // The base reward event fires after the panel is closed.
        Mgr.uiMgr.Close<OfflineRewardPanel>(true, false);
        if (!hasCollect)
            EvtDispatcher.Trigger(Events.OnCoinAnim, Vector3.zero, offlineReward);
    }

    private void OnClickDiamondCollect() {
        if (SaveStatic.HasEnoughDiamond(20)) {
            // With a reward of 1000, this removes 20 diamonds and sends 3000 from the button's
            // position. OnClickClose then sends nothing more because hasCollect is true.
            SaveStatic.SetDiamond(SaveStatic.GetDiamond() - 20);
            Mgr.analyMgr.Event("DiamondSpend_OfflineX3Reward");

            EvtDispatcher.Trigger(Events.OnCoinAnim, m_panel.CollectBtn.transform.position, offlineReward * 3);
            hasCollect = true;
            OnClickClose();
        }
    }

    private void OnClickGoScholar() {
    }

    private void OnClickVideo() {
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_OfflineX2Reward", (bool isWatched) => {
            // Disabled whatever the outcome, so an unwatched video cannot be retried from this
            // panel.
            m_panel.VideoBtn.interactable = false;
            if (isWatched) {
                EvtDispatcher.Trigger(Events.OnCoinAnim, Vector3.zero, offlineReward * 2);
                hasCollect = true;
                OnClickClose();
            }
        });
    }
}
