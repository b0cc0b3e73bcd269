/*
 * Shows a reward popup for one of five reward kinds and grants that reward when the player watches
 * a rewarded ad, takes it for free, or pays diamonds. After Init, the caller runs SetType, which
 * fills the view for the chosen kind, rolls the reward amount, stores the matching grant method in
 * callback and wires the buttons; SetCallback may add a listener told whether anything was
 * granted. Every button path ends in a grant method or OnClose, and both reach OnClickClose, which
 * closes the panel through the UI manager. The quick-coin and thief kinds can show a pair of
 * buttons: one grants the full amount behind an ad, the other collects a tenth of it while
 * spending a free use.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;
using UnityEngine;
using UnityEngine.UI;
using CFramework;

public class RewardVideoGiftPanel : UIObject
{
    /// <summary>
    /// View component fetched from the panel's GameObject in Init; every method below reads it, so
    /// Init must run before SetType or any handler.
    /// </summary>
    public RewardVideoGiftPanelCom m_panel;
    /// <summary>
    /// Grant method picked by SetType for the current kind; the free, diamond and video paths all
    /// invoke it.
    /// </summary>
    private System.Action callback;
    /// <summary>
    /// True when the quick-coin roll picked diamonds instead of coins; the thief kind always resets
    /// it to false.
    /// </summary>
    private bool isDiamondReward;

    private int diamondRewardNum = 0;
    /// <summary>
    /// The normal amounts are the full amount divided by x10ModeMulti and are paid by the collect
    /// button; the full amounts are paid after an ad or a free pass.
    /// </summary>
    private int normalDiamondRewardNum = 0;

    private BigInteger coinRewardNum = 0;
    private BigInteger normalCoinRewardNum = 0;

    private int personNum;
    /// <summary>
    /// Optional listener set by SetCallback; OnClickClose passes it true after a grant and false
    /// from the close button.
    /// </summary>
    private System.Action<bool> quickCoinCb;

    private eRewardVideoEventType currentType;
    #region 配置常数
    /// <summary>
    /// Base share of quick-coin openings that pay diamonds; SetType adds the VIP bonus to it.
    /// </summary>
    private const float DIAMOND_PERCENT = 0.25f;
    /// <summary>
    /// Diamond price of the diamond button, the diamond reward size, and the lower bound of the
    /// extra-person roll.
    /// </summary>
    private const int DIAMOND_COUNT = 20;

    #endregion
    /// <summary>
    /// Whether the paired full/collect buttons replace the single video button; decided per kind by
    /// IsOpenX10Mode.
    /// </summary>
    private bool openX10Mode;
    private int x10ModeMulti = 10;
    /// <summary>
    /// Hooks the close and diamond buttons, subscribes to ad-readiness events and adds the UI mask;
    /// Close removes that subscription and mask, so the two must stay paired.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<RewardVideoGiftPanelCom>();

        m_panel.CloseBtn.onClick.AddListener(OnClose);
        m_panel.DiamondBtn.onClick.AddListener(OnClickDiamond);
        EvtDispatcher.AddListener(Events.OnRewardVideoReady, OnRewardVideoReady);
        Mgr.uiMgr.AddMask(this);
    }

    public void SetType(eRewardVideoEventType type)
    {
        currentType = type;
        m_panel.quickCoinGo.SetActive(false);
        m_panel.quickProduceGo.SetActive(false);
        m_panel.quickSellGo.SetActive(false);
        m_panel.morePersonGo.SetActive(false);
        m_panel.catchThiefGo.SetActive(false);
        m_panel.quickCoinBtnGo.SetActive(false);
        m_panel.DiamondBtn.gameObject.SetActive(false);
        // Default spot leaves room for the diamond button beside the video button; the coin kinds
        // move it to the center when it stands alone.
        m_panel.VideoBtn.transform.localPosition = new Vector3(-160f, -250f, 0f);
        x10ModeMulti = GetX10ModeMulti();
        openX10Mode = IsOpenX10Mode(type);
        // True when a rewarded ad can be shown or the no-ad purchase lets the player skip it;
        // drives button interactability below.
        var hasAdOrNotNeedAd = Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD();
        // A no-ad purchase makes every kind free, routing its buttons to OnClickFree instead of an
        // ad.
        var should_Free = ShouldFree(currentType) || SaveStatic.HasBoughtNoAd();
        switch (type)
        {
            case eRewardVideoEventType.QuickCoinVideo:
                m_panel.quickCoinX10PlusTxt.text = "x" + x10ModeMulti;
                m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("RewardVideoGiftQuickCoinTitle");
                m_panel.quickCoinGo.SetActive(true);
                m_panel.quickCoinBtnGo.SetActive(openX10Mode);
                m_panel.VideoBtn.gameObject.SetActive(!openX10Mode);
                var VIPAdd = SaveStatic.GetVIPHighPercentAdd();
                // Counter threshold for a diamond payout: with no VIP bonus, 1/0.25 - 1 = 3; with
                // a 0.25 bonus, 1/0.5 - 1 = 1.
                var limitQuickCoinTime = 1f/Mathf.Clamp(DIAMOND_PERCENT + VIPAdd ,0f,1f)-1f;
                isDiamondReward = (SaveStatic.GetCoinFromVIPNum() >= limitQuickCoinTime);
                // Each coin opening adds one to the saved counter and a diamond opening subtracts
                // the threshold, so with threshold 3 the counter runs 0, 1, 2, 3 and every fourth
                // opening pays diamonds, matching the 25% share.
                if (SaveStatic.GetCoinFromVIPNum() >= limitQuickCoinTime) SaveStatic.SetCoinFromVIPNum(SaveStatic.GetCoinFromVIPNum()-limitQuickCoinTime);
                else SaveStatic.SetCoinFromVIPNum(SaveStatic.GetCoinFromVIPNum()+1 );
                m_panel.coinIcon.SetActive(!isDiamondReward);
                m_panel.diamaondIcon.SetActive(isDiamondReward);
                m_panel.maskLight.gameObject.SetActive(hasAdOrNotNeedAd);
                if (isDiamondReward)
                {
                    diamondRewardNum = GetDiamondNum();
                    // Integer division: 20 diamonds gives a collect amount of 20 / 10 = 2.
                    normalDiamondRewardNum = diamondRewardNum / x10ModeMulti;
                    if (openX10Mode)
                    {
                        m_panel.quickCoinNumTxt.text = normalDiamondRewardNum.ToString();
                        m_panel.quickCoinX10CoinTxt.text = diamondRewardNum.ToString();
                    }
                    else
                    {
                        // Without the paired buttons the single video button is centered.
                        m_panel.VideoBtn.transform.localPosition = new Vector3(0f, -250f, 0f);
                        m_panel.quickCoinNumTxt.text = diamondRewardNum.ToString();
                    }
                }
                else
                {
                    coinRewardNum = GetCoinNum();
                    // BigInteger division truncates, so a full reward of 75 coins collects 7.
                    normalCoinRewardNum = coinRewardNum / x10ModeMulti;
                    if (openX10Mode)
                    {
                        m_panel.quickCoinNumTxt.text = StringUtils.GetNumStr(normalCoinRewardNum);
                        m_panel.quickCoinX10CoinTxt.text = StringUtils.GetNumStr(coinRewardNum);
                    }
                    else
                    {
                        m_panel.VideoBtn.transform.localPosition = new Vector3(0f, -250f, 0f);
                        m_panel.quickCoinNumTxt.text = StringUtils.GetNumStr(coinRewardNum);
                    }
                }

                callback = AddQuickCoinBuff;
                break;
            case eRewardVideoEventType.QuickProduceVideo:
                m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("RewardVideoGiftQuickProduceTitle");
                m_panel.produceSecTxt.text = GameStatic.GetQuickProduceSec() + Mgr.localizationMgr.GetStr("CommonSec");
                m_panel.quickProduceGo.SetActive(true);
                callback = AddQuickProduceBuff;
                break;
            case eRewardVideoEventType.QuickSellVideo:
                m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("RewardVideoGiftQuickSellTitle");
                m_panel.sellSecTxt.text = GameStatic.GetQuickSellSec() + Mgr.localizationMgr.GetStr("CommonSec");
                m_panel.quickSellGo.SetActive(true);
                callback = AddQuickSellBuff;
                break;
            case eRewardVideoEventType.MorePersonVideo:
                m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("RewardVideoGiftMorePersonTitle");
                m_panel.morePersonGo.SetActive(true);
                // Random.Range on ints excludes the upper bound, so the extra person count is 20
                // to 29.
                personNum = UnityEngine.Random.Range(DIAMOND_COUNT, 30);
                m_panel.morePersonNumTxt.text = personNum.ToString();
                callback = AddMorePersonBuff;
                break;
            case eRewardVideoEventType.CatchThiefVideo:
                m_panel.quickCoinX10PlusTxt.text = "x" + x10ModeMulti;
                m_panel.VideoBtn.transform.localPosition = new Vector3(0f, -250f, 0f);
                m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("RewardVideoGiftThiefTitle");
                m_panel.catchThiefGo.SetActive(true);
                m_panel.quickCoinBtnGo.SetActive(openX10Mode);
                m_panel.VideoBtn.gameObject.SetActive(!openX10Mode);
                m_panel.maskLight.gameObject.SetActive(hasAdOrNotNeedAd);
                coinRewardNum = GetCoinNum();
                normalCoinRewardNum = coinRewardNum / x10ModeMulti;
                // Set before the branch; in free X10 mode it is replaced by the localized free
                // label further down.
                m_panel.quickCoinX10CoinTxt.text = StringUtils.GetNumStr(coinRewardNum);
                if (openX10Mode)
                {
                    m_panel.catchThiefCoinTxt.text = StringUtils.GetNumStr(normalCoinRewardNum);
                }
                else
                {
                    m_panel.VideoBtn.transform.localPosition = new Vector3(0f, -250f, 0f);
                    m_panel.catchThiefCoinTxt.text = StringUtils.GetNumStr(coinRewardNum);
                }
                callback = AddQuickCoinBuff;
                isDiamondReward = false;
                break;
        }

        // Free path: hides the video and diamond buttons; the coin kinds in X10 mode turn the
        // full-reward button into a free button, every other case shows FreeBtn.
        if (should_Free)
        {
            m_panel.VideoBtn.gameObject.SetActive(false);
            m_panel.DiamondBtn.gameObject.SetActive(false);
            if (currentType != eRewardVideoEventType.CatchThiefVideo
                && currentType != eRewardVideoEventType.QuickCoinVideo)
            {
                m_panel.FreeBtn.gameObject.SetActive(true);
                m_panel.FreeBtn.onClick.AddListener(OnClickFree);
            }
            else
            {
                if (openX10Mode)
                {
                    m_panel.quickCoinX10CoinTxt.text = Mgr.localizationMgr.GetStr("CommonFree");
                    m_panel.quickCoinX10VideoImg.SetActive(false);
                    m_panel.quickCoinX10LoadingImg.SetActive(false);
                    SetX10Btn(eVideoBtnState.Free, isDiamondReward);
                }
                else
                {
                    m_panel.FreeBtn.gameObject.SetActive(true);
                    m_panel.FreeBtn.onClick.AddListener(OnClickFree);
                }
            }
        }
        else
        {
            if (currentType != eRewardVideoEventType.CatchThiefVideo
                && currentType != eRewardVideoEventType.QuickCoinVideo)
            {
                m_panel.DiamondBtn.gameObject.SetActive(true);
                m_panel.VideoBtn.gameObject.SetActive(true);
                // Checked against the balance at open time; OnClickDiamond checks again before
                // spending.
                m_panel.DiamondBtn.interactable = SaveStatic.GetDiamond() >= DIAMOND_COUNT;
            }
            else
            {
                m_panel.quickCoinX10Btn.interactable = hasAdOrNotNeedAd;
                SetX10Btn(hasAdOrNotNeedAd ? eVideoBtnState.Active : eVideoBtnState.InActive, isDiamondReward);
            }
        }
        // Interactability follows ad readiness here; OnRewardVideoReady updates it later.
        m_panel.VideoBtn.interactable = hasAdOrNotNeedAd;
        m_panel.VideoBtn.onClick.AddListener(OnClickWatchVideo);
        // The full-reward button's handler depends on should_Free, so these listeners are attached
        // per SetType call rather than in Init.
        if(should_Free) m_panel.quickCoinX10Btn.onClick.AddListener(OnClickFree);
        else m_panel.quickCoinX10Btn.onClick.AddListener(OnClickX10Btn);
        m_panel.quickCoinGetBtn.onClick.AddListener(OnClickGetBtn);
    }

    /// <summary>
    /// Free and Active leave the button clickable with the light on; only Active shows the video
    /// image and only InActive shows the loading image, so Free shows neither. The diamond or coin
    /// icon follows isDiamond.
    /// </summary>
    public void SetX10Btn(eVideoBtnState state, bool isDiamond)
    {
        m_panel.quickCoinX10Btn.interactable = state != eVideoBtnState.InActive;
        m_panel.maskLight.SetActive(state != eVideoBtnState.InActive);
        m_panel.quickCoinX10DiamondIcon.SetActive(isDiamond);
        m_panel.quickCoinX10CoinIcon.SetActive(!isDiamond);
        m_panel.quickCoinX10VideoImg.SetActive(state == eVideoBtnState.Active);
        m_panel.quickCoinX10LoadingImg.SetActive(state == eVideoBtnState.InActive);
    }
    
    private bool ShouldFree(eRewardVideoEventType type)
    {
        return SaveStatic.GetADCount(type) == 0 && (false);
    }

    /// <summary>
    /// Only the thief and quick-coin kinds are gated by their saved free-use allowance, which the
    /// collect button spends in AddNormalQuickCoinBuff. Other kinds return true, though SetType
    /// only shows the paired buttons for the two coin kinds.
    /// </summary>
    bool IsOpenX10Mode(eRewardVideoEventType type)
    {
        if (type == eRewardVideoEventType.CatchThiefVideo)
        {
            if (!SaveStatic.CanFreeThief()) return false;
        }
        else if (type == eRewardVideoEventType.QuickCoinVideo)
        {
            if (!SaveStatic.CanFreeQuickCoin()) return false;
        }
        
        return true;
    }

    int GetX10ModeMulti()
    {
        return 10;
    }

    /// <summary>
    /// Takes the readiness flag as args[0] and enables or greys the video and full-reward buttons,
    /// swapping the video and loading images. It is also called directly with false after each ad
    /// attempt, so the buttons stay disabled until a ready event arrives.
    /// </summary>
    void OnRewardVideoReady(params object[] args)
    {
        if (!ShouldFree(currentType))
        {
            var flag = (bool) args[0];
            m_panel.VideoBtn.interactable = flag;
            m_panel.quickCoinX10Btn.interactable = flag;
            m_panel.quickCoinX10VideoImg.SetActive(flag);
            m_panel.quickCoinX10LoadingImg.SetActive(!flag);
            m_panel.maskLight.gameObject.SetActive(flag);
        }
    }

    void OnClose()
    {
        OnClickClose(false);
    }

    /// <summary>
    /// Closes before notifying, so the listener runs after the panel is already closed.
    /// </summary>
    void OnClickClose(bool hasReward)
    {
        Mgr.uiMgr.Close<RewardVideoGiftPanel>(true, false);
        if (quickCoinCb != null) quickCoinCb(hasReward);
    }

    #region 操作
    private void OnClickFree()
    {
        // Counts the use for this kind in the save data, the same as a watched ad.
        SaveStatic.AddADCount(currentType);
        callback?.Invoke();
    }

    private void OnClickDiamond()
    {
        // Spends the diamonds, logs an analytics event named per kind and grants; with too few
        // diamonds nothing happens.
        if (SaveStatic.GetDiamond() >= DIAMOND_COUNT)
        {
            Mgr.analyMgr.Event(SpendDiamondGetEventNameByType(currentType));
            SaveStatic.SetDiamond(SaveStatic.GetDiamond() - DIAMOND_COUNT);
            callback?.Invoke();
        }
        
    }
    #endregion

    private string SpendDiamondGetEventNameByType(eRewardVideoEventType t)
    {
        switch (t)
        {
            case eRewardVideoEventType.QuickProduceVideo:
                return "DiamondSpend_QuickProduce";
            case eRewardVideoEventType.QuickSellVideo:
                return "DiamondSpend_QuickSell";
            case eRewardVideoEventType.QuickCoinVideo:
                return "DiamondSpend_QuickCoin";
            case eRewardVideoEventType.MorePersonVideo:
                return "DiamondSpend_MorePerson";
            case eRewardVideoEventType.CatchThiefVideo:
                return "DiamondSpend_CatchThief";
            default:
                return "UnknownDiamondEvent"+t.ToString();
        }
    }

    private string WatchVideoGetEventNameByType(eRewardVideoEventType t)
    {
        switch (t)
        {
            case eRewardVideoEventType.QuickProduceVideo:
                return "RewardVideo_QuickProduce";
            case eRewardVideoEventType.QuickSellVideo:
                return "RewardVideo_QuickSell";
            case eRewardVideoEventType.QuickCoinVideo:
                return "RewardVideo_QuickCoinOrDiamond";
            case eRewardVideoEventType.MorePersonVideo:
                return "RewardVideo_MorePerson";
            case eRewardVideoEventType.CatchThiefVideo:
                return "RewardVideo_ThiefCoin";
            default:
                return "UnknownVideoEvent"+t.ToString();
        }
    }
    private void OnClickWatchVideo()
    {
        // The ad manager either plays an ad or passes straight through for no-ad buyers; on
        // success the use is counted and the full reward granted.
        Mgr.adMgr.ShowRewardADOrNoADPass(WatchVideoGetEventNameByType(currentType), (flag) =>
        {
            if (flag)
            {
                SaveStatic.AddADCount(currentType);
                callback?.Invoke();
            }
            // Runs whether or not the ad succeeded.
            OnRewardVideoReady(false);
        });
    }
    
    public void SetCallback(Action<bool> qCoinCb)
    {
        quickCoinCb = qCoinCb;
    }
    
    /// <summary>
    /// Pays the full amount as diamonds or coins through an animation event from the screen origin;
    /// the thief kind also raises its own event, then the panel closes with a reward.
    /// </summary>
    void AddQuickCoinBuff()
    {
        
        if (isDiamondReward)
        {
            EvtDispatcher.Trigger(Events.OnDiamondAnim, Vector3.zero, diamondRewardNum);
        }
        else
        {
            EvtDispatcher.Trigger(Events.OnCoinAnim, Vector3.zero, coinRewardNum);
        }

        if (currentType == eRewardVideoEventType.CatchThiefVideo)
        {
            EvtDispatcher.Trigger(Events.OnThiefReward);
        }
        
        OnClickClose(true);
    }
    
    /// <summary>
    /// Collect-button grant: pays the one-tenth amount and spends one free use of the kind, which
    /// IsOpenX10Mode reads on the next opening.
    /// </summary>
    void AddNormalQuickCoinBuff()
    {
        if (isDiamondReward)
        {
            EvtDispatcher.Trigger(Events.OnDiamondAnim, Vector3.zero, normalDiamondRewardNum);
        }
        else
        {
            EvtDispatcher.Trigger(Events.OnCoinAnim, Vector3.zero, normalCoinRewardNum);
        }

        if (currentType == eRewardVideoEventType.CatchThiefVideo)
        {
            EvtDispatcher.Trigger(Events.OnThiefReward);
            SaveStatic.SetFreeThiefTime(SaveStatic.GetFreeThiefTime()-1);
        }
        else if (currentType == eRewardVideoEventType.QuickCoinVideo)
        {
            SaveStatic.SetFreeQuickCoinTime(SaveStatic.GetFreeQuickCoinTime()-1);
        }
        
        OnClickClose(true);
    }

    /// <summary>
    /// 获取钻石数目
    /// </summary>
    private int GetDiamondNum()
    {
        return DIAMOND_COUNT;
    }

    /// <summary>
    /// 获取金币数目
    /// </summary>
    private BigInteger GetCoinNum()
    {
        // Builds four candidates for the profit-minute multiplier, each paired with a float; the
        // VIP bonus lowers the floats of the two smaller candidates and raises those of the two
        // larger. Because int Random.Range excludes its upper bound, the keys are 4, 5, 6 or 7,
        // and 8 or 9, so they never collide.
        Dictionary<object, float> coinDcs = new Dictionary<object, float>();
        // Scales the VIP bonus to a percentage; with a 0.1 bonus the floats become 15, 19, 33 and
        // 33.
        var VIPAdd = SaveStatic.GetVIPHighPercentAdd() * 100f;
        coinDcs.Add(UnityEngine.Random.Range(4, 5), 20f - VIPAdd/2);
        coinDcs.Add(UnityEngine.Random.Range(5, 6), 24f - VIPAdd/2);
        coinDcs.Add(UnityEngine.Random.Range(6, 8), 28f + VIPAdd/2);
        coinDcs.Add(UnityEngine.Random.Range(8, 10), 28f+ VIPAdd/2);
        // RandomUtils.GetRand picks one key from the table; that key times the current profit per
        // minute is the coin reward, for example 7 × 1000 = 7000.
        int rd = (int)RandomUtils.GetRand (coinDcs);
        return (BigInteger)rd *SaveStatic.GetCurrentProfitPreMin();
    }

    void AddQuickProduceBuff()
    {
        EvtDispatcher.Trigger(Events.OnQuickProduce, GameStatic.GetQuickProduceSec());
        OnClickClose(true);
    }

    void AddQuickSellBuff()
    {
        EvtDispatcher.Trigger(Events.OnQuickSell, GameStatic.GetQuickSellSec());
        OnClickClose(true);
    }

    void AddMorePersonBuff()
    {
        // The first extra-person grant also queues the ship tutorial and records it, so the
        // tutorial is added only once.
        if (!SaveStatic.HasShowShipTutorial())
        {
            TutorialMgr.AddShipTutorial();
            SaveStatic.SetShowShipTutorial(true);
        }
        EvtDispatcher.Trigger(Events.OnMorePerson, personNum);
        OnClickClose(true);
    }

    /// <summary>
    /// Same ad flow as OnClickWatchVideo, used by the full-reward button in X10 mode when the
    /// opening is not free.
    /// </summary>
    void OnClickX10Btn()
    {
        Mgr.adMgr.ShowRewardADOrNoADPass(WatchVideoGetEventNameByType(currentType), (flag) =>
        {
            if (flag)
            {
                SaveStatic.AddADCount(currentType);
                callback?.Invoke();
            }
            OnRewardVideoReady(false);
        });
    }

    void OnClickGetBtn()
    {
        // The collect button pays the reduced amount without an ad.
        AddNormalQuickCoinBuff();
    }

    public override void Close()
    {
        // Removes the mask and ad listener added in Init before the base close.
        Mgr.uiMgr.CloseMask(this);
        EvtDispatcher.RemoveListener(Events.OnRewardVideoReady, OnRewardVideoReady);

        base.Close();
    }
}
