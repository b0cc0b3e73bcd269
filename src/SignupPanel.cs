/*
 * Runs a reward dialog with three states. Ask offers to start a timer, Wait counts down to the
 * reward time stored in SaveStatic, and Get lets the player claim coins. InitData picks the
 * starting state from saved values, and SetType shows the matching section and hooks its buttons.
 * A per-frame OnUpdate callback moves Wait to Get once the time has passed. Every claim goes
 * through GetMoney, which raises OnCoinAnim; TopBarPanel's handler for that event animates the
 * coins and credits them.
 */
using System;
using System.Collections.Generic;
using CFramework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

/// <summary>
/// SetType maps each value to one section object: Wait to WaitGo, Ask to AskGo, Get to GetGo.
/// </summary>
public enum eSignupPanelType
{
    Wait,
    Ask,
    Get
}

public class SignupPanel : UIObject
{
    public SignupPanelCom m_panel;
    /// <summary>
    /// Base claim amount, set only when entering Get; the video path doubles it and the diamond
    /// path triples it.
    /// </summary>
    private BigInteger reward = BigInteger.Zero;
    private eSignupPanelType currentType;

    /// <summary>
    /// Invoked after the player accepts in Ask and after every claim through GetMoney.
    /// </summary>
    public Action commanderCb;
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<SignupPanelCom>();
        InitData();
        InitEvents();
        
        Mgr.uiMgr.AddMask(this);
    }

    private void InitEvents()
    {
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        }

        EvtDispatcher.AddListener(Events.OnRewardVideoReady, OnRewardVideoReady);
    }

    /// <summary>
    /// If the reward has been taken, the panel goes back to Ask. Otherwise a positive remaining
    /// time means Wait, and zero or negative means Get.
    /// </summary>
    public void InitData()
    {
        if (SaveStatic.HasGetSignupReward())
        {
            SetType(eSignupPanelType.Ask);
        }
        else
        {
            if (SaveStatic.GetSecToGetSignupReward() > 0)
            {
                SetType(eSignupPanelType.Wait);
            }
            else
            {
                SetType(eSignupPanelType.Get);
            }
        }
    }

    public void SetType(eSignupPanelType t)
    {
        currentType = t;
        m_panel.AskGo.SetActive(false);
        m_panel.GetGo.SetActive(false);
        m_panel.WaitGo.SetActive(false);
        // Removing before adding keeps exactly one close handler, however often SetType runs.
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        
        switch (t)
        {
            case eSignupPanelType.Ask:
                m_panel.AskInfoTxt.text = Mgr.localizationMgr.GetStr("SignupPanelInfo");
                m_panel.AskGo.SetActive(true);
                m_panel.YesBtn.onClick.AddListener(OnClickYes);
                m_panel.NoBtn.onClick.AddListener(OnClickNo);
                break;
            case eSignupPanelType.Get:
                // Computed once from the current per-minute profit and the factor 5, so profit
                // changes while Get stays open are not reflected.
                reward = NumberUtils.Mutifloat(SaveStatic.GetCurrentProfitPreMin(), 5);
                m_panel.GetInfoTxt.text = string.Format(Mgr.localizationMgr.GetStr("SignupPanelRewardInfo"), reward.GetNumStr());
                m_panel.GetGo.SetActive(true);
                
                m_panel.VideoBtn.interactable = Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD();
                // 20 is the diamond price, the same amount OnClickDiamond checks and deducts.
                m_panel.DiamondBtn.interactable = SaveStatic.HasEnoughDiamond(20);

                m_panel.VideoBtn.onClick.AddListener(OnClickVideo);
                m_panel.DiamondBtn.onClick.AddListener(OnClickDiamond);

                break;
            case eSignupPanelType.Wait:
                m_panel.WaitGo.SetActive(true);
                float sec = SaveStatic.GetSecToGetSignupReward();
                m_panel.WaitInfoTxt.text = string.Format(Mgr.localizationMgr.GetStr("SignupPanelWaitInfo"),
                    sec.GetTimeStrExact(false));
                m_panel.Reduce2HBtn.interactable = Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD();
                m_panel.Reduce2HBtn.onClick.AddListener(OnClickReduce2H);
                break;
        }
    }

    private void OnRewardVideoReady(object[] args)
    {
        bool flag = Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD();
        m_panel.VideoBtn.interactable = flag;
        m_panel.Reduce2HBtn.interactable = flag;
    }

    void OnClickReduce2H()
    {
        // On success the due time becomes now plus the remaining seconds minus 7200. With 10800 s
        // left it becomes now + 3600 s. With 3600 s left it lands 3600 s in the past, and the
        // OnUpdate call that follows then switches to Get.
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_Reduce2H",((flag => {
            if (flag)
            {
                float sec = SaveStatic.GetSecToGetSignupReward();
                sec -= 2 * 3600;
                SaveStatic.SetSignupRewardAt(DateTime.Now.AddSeconds(sec));
            }
            OnRewardVideoReady(null);
            OnUpdate();
        })));
    }
    void OnClickClose()
    {
        // Closing from Get still grants the base reward; closing from Ask or Wait grants nothing.
        if (currentType == eSignupPanelType.Get)
        {
            OnGetNormalMoney();
        }

        Mgr.uiMgr.Close<SignupPanel>();
    }
    void OnClickYes()
    {
        // Clearing the taken flag and setting the due time 6 hours ahead is what makes the next
        // InitData choose Wait.
        commanderCb?.Invoke();
        SaveStatic.SetGetSignupReward(false);
        SaveStatic.SetSignupRewardAt(DateTime.Now.AddHours(6));
        Mgr.uiMgr.Close<SignupPanel>();
        Mgr.analyMgr.Event("Data_SignupYes");
    }
    void OnClickNo()
    {
        Mgr.analyMgr.Event("Data_SignupNo");
        Mgr.uiMgr.Close<SignupPanel>();
    }

    void OnClickVideo()
    {
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_SignupX2Reward",((flag) => {
            if (flag)
            {
                BigInteger coin = reward * 2;
                GetMoney(coin,Vector3.zero);
            }
        }));
    } 
    void OnClickDiamond()
    {
        if (SaveStatic.HasEnoughDiamond(20))
        {
            // The diamond balance is checked again at click time, because the button state was
            // fixed when Get was entered.
            SaveStatic.SetDiamond(SaveStatic.GetDiamond() - 20L);
            BigInteger coin = reward * 3;
            Mgr.analyMgr.Event("DiamondSpend_SignupDiamondX3");
            GetMoney(coin, m_panel.DiamondBtn.transform.position);
        }
            
    }

    void OnGetNormalMoney()
    {
        GetMoney(reward,Vector3.zero); 
    }
    /// <summary>
    /// Marks the reward as taken before closing, so the next InitData shows Ask. The coins are
    /// added later, by TopBarPanel's OnCoinAnim handler.
    /// </summary>
    private void GetMoney(BigInteger coin,Vector3 moneyPos)
    {
        SaveStatic.SetGetSignupReward(true);
        EvtDispatcher.Trigger(Events.OnCoinAnim, moneyPos, coin);
        Mgr.uiMgr.Close<SignupPanel>();
        commanderCb?.Invoke();
    }
    
    
    /// <summary>
    /// Runs every frame while registered. Only Wait does work: it refreshes the countdown and
    /// switches to Get once the remaining seconds drop below zero.
    /// </summary>
    private void OnUpdate()
    {
        if (currentType == eSignupPanelType.Wait)
        {
            m_panel.WaitGo.SetActive(true);
            float sec = SaveStatic.GetSecToGetSignupReward();
            m_panel.WaitInfoTxt.text = string.Format(Mgr.localizationMgr.GetStr("SignupPanelWaitInfo"),
                sec.GetTimeStrExact(false));
            if (sec < 0)
            {
                SetType(eSignupPanelType.Get);
            }
        }
    }

    /// <summary>
    /// Unhooks the Wait button listener, the ad-ready listener and the update callback, and removes
    /// the mask added in Init.
    /// </summary>
    public override void Close()
    {
        Mgr.uiMgr.CloseMask(this);
        m_panel.Reduce2HBtn.onClick.RemoveListener(OnClickReduce2H);
        EvtDispatcher.RemoveListener(Events.OnRewardVideoReady, OnRewardVideoReady);
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
        base.Close();
    }
}
