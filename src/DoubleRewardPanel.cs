/*
 * Runs a popup where watching reward videos extends a time-limited double-income boost and, after
 * enough videos, unlocks a gem claim followed by a one-day cooldown. Init takes widget references
 * from DoubleRewardPanelCom, draws the state from SaveStatic, wires button and dispatcher events
 * and registers a per-frame update; Close removes each of these again. Progress is kept in
 * SaveStatic, so every refresh rereads it and the fields here only cache the last read.
 */
using CFramework;
using UnityEngine;
using UnityEngine.UI;

public class DoubleRewardPanel : UIObject
{
    /// <summary>
    /// Set in Init from m_go; every other method assumes it is already assigned.
    /// </summary>
    public DoubleRewardPanelCom m_panel;

    /// <summary>
    /// Seconds of boost left, as read from SaveStatic on the last refresh.
    /// </summary>
    private float doubleRewardLastSec;
    private int watchedADNum;  

    /// <summary>
    /// Videos needed to fill the gem bar and unlock the claim.
    /// </summary>
    private const int MAX_REWARD_VIDEO_NUM = 6;
    private const int DIAMOND_ADD = 40;
    /// <summary>
    /// Boost cap in seconds (six hours); time added past it is clamped away.
    /// </summary>
    private const float MAX_DOUBLE_REWARD_LAST_TIME = 21600f;
    private bool isADFree = false;

    public override void Init()
    {
        base.Init();
        // Must come before InitDatas and InitEvents, which both read widgets from it.
        m_panel = m_go.GetComponent<DoubleRewardPanelCom>();

        InitDatas();
        InitEvents();
        RefreshVideoBtn();

        Mgr.uiMgr.AddMask(this); 
        // Joins a per-frame callback list; the removal in Close stops updates once the panel is
        // gone.
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        }
    }

    private void InitDatas()
    {
        RefreshADGemsProgress();
        RefreshIncomeDoubleProgress();
        RefreshGetGemContainer();
    }

    private void InitEvents()
    {
        EvtDispatcher.AddListener(Events.OnFinishRewardVideo, RefreshADGemsProgress);
        EvtDispatcher.AddListener(Events.OnRewardVideoReady, OnRewardVideoReady);

        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.VideoBtn.onClick.AddListener(OnClickVideo);
        m_panel.GetGemBtn.onClick.AddListener(OnClickGetGem);
    }

    private void RefreshIncomeDoubleProgress()
    {
        doubleRewardLastSec = SaveStatic.GetRemainDoubleRewardSec();
        m_panel.LastTimeTxt.text = TimeUtils.GetTimeStrExact(doubleRewardLastSec, false);
        // Fill ratio against the cap: 10800 s left gives 10800 / 21600 = 0.5.
        m_panel.IncomeDoubleProgress.SetProgress(doubleRewardLastSec / MAX_DOUBLE_REWARD_LAST_TIME);
    }

    /// <summary>
    /// The params signature lets it serve as a dispatcher listener and also be called with no
    /// arguments. With three videos watched the bar shows 3 / 6 = 0.5.
    /// </summary>
    private void RefreshADGemsProgress(params object[] args)
    {
        watchedADNum = SaveStatic.GetWatchedVideoNum();
        m_panel.GemProgress.SetProgress(watchedADNum / (float)MAX_REWARD_VIDEO_NUM);
    }

    private void OnRewardVideoReady(params object[] args)
    {
        RefreshVideoBtn();
    }

    private void OnClickClose()
    {
        Mgr.uiMgr.Close<DoubleRewardPanel>(true, false);
    }

    private void RefreshGetGemContainer()
    {
        if (SaveStatic.GetWatchedVideoNum() >= MAX_REWARD_VIDEO_NUM)
        {
            m_panel.GemFullGo.SetActive(true);

            // Zero means either no claim has been made yet or the one-day cooldown set by
            // OnClickGetGem has run out.
            if (SaveStatic.GetRemainReceive40GemSec() == 0)
            {
                // The cooldown ended after a claim, so the cycle restarts at zero videos;
                // InitDatas then re-enters this method, which now takes the else branch and hides
                // the gem parts.
                if (SaveStatic.HasGotGem())
                {
                    SaveStatic.SetGotGem(false);
                    SaveStatic.SetWatchedVideoNum(0);
                    InitDatas();
                    return;
                }

                m_panel.GetGemBtn.gameObject.SetActive(true);
                m_panel.GetGemRemainTimeGo.SetActive(false);
                return;
            }

            // Claimed and still cooling down: the countdown replaces the button.
            m_panel.GetGemBtn.gameObject.SetActive(false);
            m_panel.GetGemRemainTimeGo.SetActive(true);

            m_panel.GetGemRemainTimeTxt.text = TimeUtils.GetTimeStrExact(SaveStatic.GetRemainReceive40GemSec(), false);
        }
        else
        {
            m_panel.GemFullGo.SetActive(false);
            m_panel.GetGemRemainTimeGo.SetActive(false);
            m_panel.GetGemBtn.gameObject.SetActive(false);
        }
    }

    private void RefreshVideoBtn()
    {
        m_panel.VideoBtn.interactable =  Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD();
    }

    private void OnClickVideo()
    {
        Mgr.audioMgr.PlayClickSound();

        if (Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD())
        {
            // The callback runs when the ad flow reports back; the button state is rechecked
            // whether or not the video finished.
            Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_DoubleReward", (result) =>
            {
                if (result) // 看视频成功
                {
                    SaveStatic.SetWatchedVideoNum(SaveStatic.GetWatchedVideoNum() + 1);
                    Add1HDoubleReward();

                    // Equality rather than >=, so the gem section is redrawn only by the video
                    // that reaches the limit; later videos still extend the boost.
                    if (SaveStatic.GetWatchedVideoNum() == MAX_REWARD_VIDEO_NUM)
                    {
                        RefreshGetGemContainer();
                    }

                    RefreshADGemsProgress();
                }

                RefreshVideoBtn();
            });
        }
    }

    private void OnClickGetGem()
    {
        SaveStatic.SetGotGem(true);
        // Starts the cooldown that RefreshGetGemContainer counts down; the got-gem flag tells it
        // to reset the cycle once the wait ends.
        SaveStatic.SetReceive40GemTime(System.DateTime.Now.AddDays(1));

        Mgr.audioMgr.PlayClickSound();
        Mgr.analyMgr.Event("Data_DoubleRewardGetDiamond");

        EvtDispatcher.Trigger(Events.OnDiamondAnim, m_panel.GetGemBtn.transform.position, DIAMOND_ADD);

        RefreshGetGemContainer();
    }

    private void Add1HDoubleReward()
    {
        doubleRewardLastSec = SaveStatic.GetRemainDoubleRewardSec();
        // The new end time is now plus the old remainder plus one hour, clamped to the cap: 19800
        // s left becomes 23400, then 21600.
        SaveStatic.SetStopDoubleRewardTime(System.DateTime.Now.AddSeconds(Mathf.Clamp(doubleRewardLastSec + 3600, 0,
            MAX_DOUBLE_REWARD_LAST_TIME)));

        EvtDispatcher.Trigger(Events.OnDoubleReward);
    }

    private void OnUpdate()
    {
        RefreshIncomeDoubleProgress();
        RefreshGetGemContainer();
    }

    public override void Close()
    {
        // Mirrors InitEvents so that no handler stays registered after the panel closes.
        EvtDispatcher.RemoveListener(Events.OnFinishRewardVideo, RefreshADGemsProgress);
        EvtDispatcher.RemoveListener(Events.OnRewardVideoReady, OnRewardVideoReady);

        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
        m_panel.VideoBtn.onClick.RemoveListener(OnClickVideo);
        m_panel.GetGemBtn.onClick.RemoveListener(OnClickGetGem);

        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }

        Mgr.uiMgr.CloseMask(this);  
        base.Close();
    }
}
