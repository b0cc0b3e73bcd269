/*
 * Builds and drives the main in-game HUD on top of a GamePanelCom that Init fetches from the
 * panel's GameObject, before any other step reads it. Game events from EvtDispatcher and button
 * clicks come in through handlers registered in InitEvts, and most of them either open another
 * panel through Mgr.uiMgr or spawn a temporary icon cloned from a template in the panel. OnUpdate,
 * hooked to SupportBehavior, runs a throttled refresh every half second: it counts down the
 * quick-sell and quick-produce timers, reorders world-tracking icons, and shows queued prompts
 * only when none of the panels listed in HasOtherUI is open. Close unregisters every hook through
 * DisposeEvts before closing the base object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Numerics;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using CFramework;

public class GamePanel : UIObject
{
    public GamePanelCom m_panel;
    /// <summary>
    /// Time.time of the last throttled refresh; it starts at 0, so the first refresh passes the
    /// whole time since startup to RefreshQuickIcons.
    /// </summary>
    float lastUpdateDataTime;
    /// <summary>
    /// Minimum seconds between throttled refreshes in OnUpdate.
    /// </summary>
    float updateDataGap = 0.5f;

    /// <summary>
    /// Seconds taken off each progress bar's duration and passed as a separate first phase; see
    /// AddProgressGo.
    /// </summary>
    const float PROGRESS_CD = 0.2f;
    Dictionary<int, GiftPackIconCom> giftIcons = new Dictionary<int, GiftPackIconCom>();
    /// <summary>
    /// One live progress bar per tracked world Transform, so a new OnCreateProgress for the same
    /// Transform replaces the old bar instead of stacking.
    /// </summary>
    Dictionary<Transform, GameObject> progressDic = new Dictionary<Transform, GameObject>();

    /// <summary>
    /// Remaining seconds of the quick-sell boost, set by OnQuickSell and reduced by the elapsed gap
    /// on each refresh; the icon shows only while it is above zero.
    /// </summary>
    float quickSellSec;
    float quickProduceSec;
    Dictionary<eRewardVideoEventType, GameObject> existRewardVideoBtns = new Dictionary<eRewardVideoEventType, GameObject>();
    /// <summary>
    /// Set when a quest finishes while QuestPanel is closed, and cleared by ShowQuestComplete once
    /// no other panel is open.
    /// </summary>
    bool needShowQuest;
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<GamePanelCom>();
        InitData();
        InitEvts();
        InitScreen();
    }

    /// <summary>
    /// Subtracts a device-specific offset from the root's local position so the HUD clears the
    /// screen shape reported by DeviceStatic.
    /// </summary>
    private void InitScreen()
    {
        m_panel.ScreenRootGo.transform.localPosition -= DeviceStatic.GetUGUIIOSSHapedScreenPos(m_panel.gameObject);
    }

    public override void Hide()
    {
        m_panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the top bar, bottom bar and message bar, while the icon root holding face, progress
    /// and coin icons stays visible.
    /// </summary>
    public void HideExceptScreenIcons()
    {
        m_panel.TopGo.SetActive(false);
        m_panel.BottomGo.SetActive(false);
        m_panel.MsgLeftBarGo.SetActive(false);
    }

    /// <summary>
    /// TownUnlockBtn is not touched here, nor are NoADBtn and QuestBtn, so those stay clickable;
    /// EnableOtherBtnExceptTownUnlock restores the same six buttons.
    /// </summary>
    public void DisableOtherBtnExceptTownUnlock()
    {
        m_panel.ConfigBtn.interactable = false;
        m_panel.DiamondUpgradeBtn.interactable = false;
        m_panel.DoubleRewardBtn.interactable = false;
        m_panel.ScholarBtn.interactable = false;
        m_panel.ShopBtn.interactable = false;
        m_panel.TownInfoBtn.interactable = false;
    }
    public void EnableOtherBtnExceptTownUnlock()
    {
        m_panel.ConfigBtn.interactable = true;
        m_panel.DiamondUpgradeBtn.interactable = true;
        m_panel.DoubleRewardBtn.interactable = true;
        m_panel.ScholarBtn.interactable = true;
        m_panel.ShopBtn.interactable = true;
        m_panel.TownInfoBtn.interactable = true;
    }

    public void ShowExceptScreenIcons()
    {
        m_panel.TopGo.SetActive(true);
        m_panel.BottomGo.SetActive(true);
        m_panel.MsgLeftBarGo.SetActive(true);
    }

    public override void Show()
    {
        m_panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the first HUD state from saved data; RefreshQuickIcons gets 0 so the timers are shown
    /// without being reduced.
    /// </summary>
    void InitData()
    {
        ShowScholar(!SaveStatic.HasScholar());
        ShowNOAD(!SaveStatic.HasBoughtNoAd());
        RefreshOfflineRewardPanel();
        RefreshTownSignal();
        RefreshQuickIcons(0);
    }

    /// <summary>
    /// Opens the offline reward panel when the player has been away for more than 10 minutes;
    /// OnUpdate also polls this each refresh, right before RecordLastLeaveGame.
    /// </summary>
    void RefreshOfflineRewardPanel()
    {
        var offlineMins = PlayerStatic.GetOfflineMins();
        if (offlineMins > 10)
        {
            Mgr.uiMgr.Add<OfflineRewardPanel>(true);
        }
    }

    void RecordLastLeaveGame()
    {
        PlayerStatic.RecordLastLeaveGame();
    }

    void ShowScholar(bool show)
    {
        m_panel.ScholarBtn.gameObject.SetActive(show);
    }

    void ShowNOAD(bool show)
    {
        m_panel.NoADBtn.gameObject.SetActive(show);
    }

    /// <summary>
    /// Each EvtDispatcher listener and the update hook added here has a matching removal in
    /// DisposeEvts, which Close calls; a handler added here without one stays registered after the
    /// panel closes.
    /// </summary>
    void InitEvts()
    {
        EvtDispatcher.AddListener(Events.OnQuickProduce, OnQuickProduce);
        EvtDispatcher.AddListener(Events.OnQuickSell, OnQuickSell);
        EvtDispatcher.AddListener(Events.OnLeaveBecauseFullQueue, OnLeaveBecauseFullQueue);
        EvtDispatcher.AddListener(Events.OnThiefSuccess, OnThiefSuccess);
        EvtDispatcher.AddListener(Events.OnLeaveBecauseNoGoods, OnLeaveBecauseNoGoods);
        EvtDispatcher.AddListener(Events.OnCreateProgress, OnCreateProgress);
        EvtDispatcher.AddListener(Events.OnProduceSpeedLvChange, OnProduceSpeedLvChange);
        EvtDispatcher.AddListener(Events.OnSellerNumChange, OnSellerNumChange);
        EvtDispatcher.AddListener(Events.OnSellSecLvChange, OnSellSecLvChange);
        EvtDispatcher.AddListener(Events.OnShopLvChange, OnShopLvChange);
        EvtDispatcher.AddListener(Events.OnBuyScholar, OnBuyScholar);
        EvtDispatcher.AddListener(Events.OnBuyNoAD, OnBuyNoAD);
        EvtDispatcher.AddListener(Events.OnShowCoinNumEff, OnShowCoinNumEff);
        EvtDispatcher.AddListener(Events.OnCoinChange, OnCoinChange);
        EvtDispatcher.AddListener(Events.OnFinishQuest, OnFinishQuest);

        m_panel.TownInfoBtn.onClick.AddListener(OnClickTownInfo);
        m_panel.ConfigBtn.onClick.AddListener(OnClickConfig);
        m_panel.DiamondUpgradeBtn.onClick.AddListener(OnClickDiamondUpgrade);
        m_panel.DoubleRewardBtn.onClick.AddListener(OnClickDoubleReward);
        m_panel.ShopBtn.onClick.AddListener(OnClickShop);
        m_panel.TownUnlockBtn.onClick.AddListener(OnClickTownUnlockPanel);
        m_panel.ScholarBtn.onClick.AddListener(OnClickBuyScholar);
        m_panel.NoADBtn.onClick.AddListener(OnClickBuyNoAD);
        m_panel.QuestBtn.onClick.AddListener(OnClickQuest);

        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        }
    }

    public Transform GetTownUnlockBtnTransform()
    {
        return m_panel.TownUnlockBtn.transform;
    }

    void OnClickBuyScholar()
    {
    }

    void OnClickBuyNoAD()
    {
    }

    /// <summary>
    /// Resets the quest button to its unfinished look before opening QuestPanel, undoing the
    /// finished look set by OnFinishQuest.
    /// </summary>
    void OnClickQuest()
    {
        m_panel.QuestFinishGo.SetActive(false);
        m_panel.QuestUnFinishGo.SetActive(true);
        Mgr.uiMgr.Add<QuestPanel>(true);
    }

    void OnProduceSpeedLvChange(object[] args)
    {
    }

    /// <summary>
    /// args[0] must be a boxed float holding the boost length in seconds; it overwrites any
    /// remaining time rather than adding to it.
    /// </summary>
    void OnQuickProduce(object[] args)
    {
        quickProduceSec = (float)args[0];
    }

    void OnQuickSell(object[] args)
    {
        quickSellSec = (float)args[0];
    }

    /// <summary>
    /// Maps a reward-video type to the sprite name loaded in AddEventVideoRewardBtn; types outside
    /// the three cases fall through to the empty-name return.
    /// </summary>
    string GetIconNameByType(eRewardVideoEventType type)
    {
        switch (type)
        {
            case eRewardVideoEventType.QuickProduceVideo:
                return "quickproduce_ic";
            case eRewardVideoEventType.QuickSellVideo:
                return "quicksell_ic";
            case eRewardVideoEventType.MorePersonVideo:
                return "moreperson_ic";
        }
        return "";
    }

    /// <summary>
    /// Adds at most one button per type: the template is cloned beside itself under the same
    /// parent, and clicking the clone opens RewardVideoGiftPanel for that type and then destroys
    /// the button.
    /// </summary>
    public void AddEventVideoRewardBtn(eRewardVideoEventType type)
    {
        if (!existRewardVideoBtns.ContainsKey(type))
        {
            var btn = GameObject.Instantiate(m_panel.MsgIconPrefab.gameObject);
            btn.SetActive(true);
            btn.name = type.ToString();
            btn.transform.SetParent(m_panel.MsgIconPrefab.transform.parent);
            btn.transform.localScale = Vector3.one;
            btn.GetComponentInChildren<Image>().sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, GetIconNameByType(type));
            btn.GetComponent<Button>().onClick.AddListener(GetCbByEventType(type).Invoke);
            existRewardVideoBtns.Add(type, btn);
        }
    }

    public void ShowGiftPackIcon(int id)
    {
    }

    /// <summary>
    /// Destroys the icon and drops its key; an id with no icon is ignored.
    /// </summary>
    public void HideGiftPackIcon(int id)
    {
        if (giftIcons.ContainsKey(id))
        {
            GameObject.Destroy(giftIcons[id].gameObject);
            giftIcons.Remove(id);
        }
    }

    /// <summary>
    /// The delegate captures t, so each button's callback keeps the type it was created for.
    /// </summary>
    Action GetCbByEventType(eRewardVideoEventType t)
    {
        return delegate ()
        {
            Mgr.uiMgr.Add<RewardVideoGiftPanel>(true).SetType(t);
            RemoveEventVideoRewardBtn(t);
        };
    }

    /// <summary>
    /// Calling this for a type with no button does nothing, so the click callback and outside
    /// callers can both call it safely.
    /// </summary>
    public void RemoveEventVideoRewardBtn(eRewardVideoEventType type)
    {
         if (existRewardVideoBtns.ContainsKey(type))
        {
            GameObject.Destroy(existRewardVideoBtns[type]);
            existRewardVideoBtns.Remove(type);
        }
    }

    void OnSellerNumChange(object[] args)
    {
    }
    void OnSellSecLvChange(object[] args)
    {
    }

    void OnShopLvChange(object[] args)
    {
    }

    void OnBuyScholar(object[] args)
    {
        //获取学者
        var hasScholar = (bool)args[0];
        ShowScholar(!hasScholar);
    }

    void OnBuyNoAD(object[] args)
    {
        var hasBoughtNoAD = (bool)args[0];
        ShowNOAD(!hasBoughtNoAD);
    }

    /// <summary>
    /// args[0] is the coin amount as a BigInteger and args[1] the position passed to the number
    /// icon and the coin sound.
    /// </summary>
    void OnShowCoinNumEff(object[] args)
    {
        var coin = (BigInteger)args[0];
        var pos = (Vector3)args[1];
        var numGo = GameObject.Instantiate(m_panel.SpendCoinTxtPrefab.gameObject);
        // The template's local scale is read before SetParent and written back after it, because
        // reparenting with worldPositionStays true may change the clone's local scale.
        var localScale = numGo.transform.localScale;
        var sellNumCom = numGo.AddComponent<GamePanelSellNumCom>();
        numGo.transform.SetParent(m_panel.SpendCoinTxtPrefab.gameObject.transform.parent, true);
        numGo.transform.localPosition = Vector3.zero;
        numGo.transform.localScale = localScale;
        numGo.SetActive(true);
        // The icon is given the root's size and scale before SetPos and RefreshPos, which run
        // after it.
        SetIconRootWH(sellNumCom);
        sellNumCom.SetPos(pos);
        sellNumCom.GetComponent<Text>().text = coin.GetNumStr();
        sellNumCom.RefreshPos();
        Mgr.audioMgr.PlayCoinSound(pos);

    }

    void OnCoinChange(object[] args)
    {
        RefreshTownSignal();
    }

    /// <summary>
    /// Only marks the finished state while QuestPanel is closed; the pop-up itself waits in
    /// needShowQuest until OnUpdate finds no other panel open.
    /// </summary>
    void OnFinishQuest(object[] args)
    {
        if (Mgr.uiMgr.Get<QuestPanel>() == null)
        {
            m_panel.QuestFinishGo.SetActive(true);
            m_panel.QuestUnFinishGo.SetActive(false);
            needShowQuest = true;

        }
    }

    /// <summary>
    /// Clears the flag first so the next refresh does not start it again, then grows the banner out
    /// of the quest button and fades in the complete text; the delayed callback shrinks it back
    /// into the button.
    /// </summary>
    void ShowQuestComplete()
    {
        needShowQuest = false;
        m_panel.questGo.transform.position = m_panel.QuestBtn.transform.position;
        m_panel.questGo.transform.localScale = Vector3.zero;
        m_panel.questGo.transform.DOLocalMove(new Vector3(0, -275, 0), 0.3f);
        m_panel.questGo.transform.DOScale(1, 0.3f);
        m_panel.completeQuestGo.alpha = 0;
        m_panel.newQuestGo.alpha = 0;
        m_panel.completeQuestGo.DOFade(1, 0.3f);
        SupportBehavior.inst.AddCbAfter(1.5f, delegate () {
            // The panel may have closed before the delayed callback runs, so both references are
            // checked before the tweens start.
            if (m_panel != null && m_panel.questGo != null)
            {
                m_panel.questGo.transform.DOMove(m_panel.QuestBtn.transform.position, 0.3f);
                m_panel.questGo.transform.DOScale(0, 0.3f);
                m_panel.completeQuestGo.DOFade(0, 0.3f);
            }
        });
    }

    /// <summary>
    /// Finds the first locked town whose unlock cost is within the current coin and turns on the
    /// signal; a locked town that costs too much, or an unlocked town, turns it off and the loop
    /// goes on. With no town models the signal keeps its last state. Example: coin 500 and towns
    /// locked at costs 800 and 300: the first turns the signal off, the second turns it on and
    /// returns.
    /// </summary>
    void RefreshTownSignal()
    {
        var coin = SaveStatic.GetCoin();
        var models = SaveStatic.GetAllTownModels();
        for (int i = 0; i < models.Count; i++)
        {
            if (!models[i].Unlocked() && models[i].GetUnlockCost() <= coin)
            {
                if (!SaveStatic.HasShowUnlockTownTutorial() && !TutorialMgr.HasOtherUI() && Mgr.uiMgr.Get<TutorialPanel>() == null)
                {
                    AddUnlockTownTutorial();
                }
                m_panel.UnlockTownSignal.SetActive(true);
                return;
            }
            else
            {
                m_panel.UnlockTownSignal.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Checks the same guard again so the tutorial is added only once; the saved flag stops it
    /// appearing on later coin changes.
    /// </summary>
    void AddUnlockTownTutorial()
    {
        if (!SaveStatic.HasShowUnlockTownTutorial() && !TutorialMgr.HasOtherUI() && Mgr.uiMgr.Get<TutorialPanel>() == null)
        {
            TutorialMgr.AddUnlockTownTutorial();
            SaveStatic.SetShowUnlockTownTutorial(true);
        }
    }

    /// <summary>
    /// Opens TownInfoPanel only if it is not already open, so repeated clicks do not stack copies.
    /// </summary>
    void OnClickTownInfo()
    {
        if (Mgr.uiMgr.Get<TownInfoPanel>() == null)
        {
            Mgr.audioMgr.PlayClickSound();
            Mgr.uiMgr.Add<TownInfoPanel>(true).RefreshInfos(null);
        }
    }

    void OnClickConfig()
    {
        Mgr.audioMgr.PlayClickSound();
        Mgr.uiMgr.Add<ConfigPanel>(true);
    }

    void OnClickShop()
    {
        Mgr.audioMgr.PlayClickSound();
    }

    void OnClickDiamondUpgrade()
    {
        Mgr.audioMgr.PlayClickSound();
        Mgr.uiMgr.Add<DiamondUpgradePanel>(true);
    }

    void OnClickDoubleReward()
    {
        Mgr.audioMgr.PlayClickSound();
        Mgr.uiMgr.Add<DoubleRewardPanel>(true);
    }

    void OnClickBuyShop()
    {
        Mgr.audioMgr.PlayClickSound();
        Mgr.uiMgr.Add<ShopUnlockPanel>(true).InitShops();
    }

    void OnClickScholar()
    {
        Mgr.audioMgr.PlayClickSound();
    }

    void OnClickTownUnlockPanel()
    {
        Mgr.audioMgr.PlayClickSound();
        Mgr.uiMgr.Add<TownUnlockPanel>(true);
    }

    /// <summary>
    /// The gap is measured before lastUpdateDataTime is reset at the end, so the quick timers lose
    /// the real elapsed time. Example: last refresh at 10.0 and now 10.6 gives a gap of 0.6, and a
    /// quick-sell time of 5 drops to 4.4.
    /// </summary>
    void OnUpdate()
    {
        if (Time.time - lastUpdateDataTime > updateDataGap)
        {
            RefreshOfflineRewardPanel();
            RefreshIconLayers();
            RefreshDoubleRewardTime();
            RecordLastLeaveGame();
            RefreshQuickIcons(Time.time - lastUpdateDataTime);
            if (!HasOtherUI() && needShowQuest)
            {
                ShowQuestComplete();
            }
            // Asks for a rating once the next-rate time has passed, until the player has rated.
            if (!HasOtherUI() && !PlayerStatic.HasRateUs() && System.DateTime.Now > PlayerStatic.GetNextRateUsTime())
            {
                Mgr.uiMgr.Add<RateusPanel>(true);
            }

            lastUpdateDataTime = Time.time;
        }
    }

    /// <summary>
    /// True while any of these 15 panels is open; queued quest and rating prompts wait while it is
    /// true.
    /// </summary>
    bool HasOtherUI()
    {
        return Mgr.uiMgr.Get<DoubleRewardPanel>() != null ||
                Mgr.uiMgr.Get<ConfigPanel>() != null ||
                Mgr.uiMgr.Get<DiamondUpgradePanel>() != null ||
                Mgr.uiMgr.Get<OfflineRewardPanel>() != null ||
                Mgr.uiMgr.Get<RewardVideoGiftPanel>() != null ||
                Mgr.uiMgr.Get<ShopInfoPanel>() != null ||
                Mgr.uiMgr.Get<ShopUnlockPanel>() != null ||
                Mgr.uiMgr.Get<TownUnlockPanel>() != null ||
                Mgr.uiMgr.Get<TownInfoPanel>() != null ||
                Mgr.uiMgr.Get<SignupPanel>() != null ||
                Mgr.uiMgr.Get<QuestPanel>() != null ||
                Mgr.uiMgr.Get<SingleShopUnlockPanel>() != null ||
                Mgr.uiMgr.Get<RateusPanel>() != null ||
                Mgr.uiMgr.Get<QuitPanel>() != null ||
                Mgr.uiMgr.Get<TutorialPanel>() != null;
    }

    /// <summary>
    /// Each timer is reduced by gap and its icon and text are shown only while time remains; once
    /// it reaches zero or less the icon is hidden, and the stored value keeps going down until a
    /// new boost resets it.
    /// </summary>
    void RefreshQuickIcons(float gap)
    {
        quickSellSec -= gap;
        if (quickSellSec > 0)
        {
            m_panel.QuickSellGo.SetActive(true);
            m_panel.QuickSellSecTxt.text = TimeUtils.GetTimeStrExact(quickSellSec);
        }
        else
        {
            m_panel.QuickSellGo.SetActive(false);
        }

        quickProduceSec -= gap;
        if (quickProduceSec > 0)
        {
            m_panel.QuickProduceGo.SetActive(true);
            m_panel.QuickProduceSecTxt.text = TimeUtils.GetTimeStrExact(quickProduceSec);
        }
        else
        {
            m_panel.QuickProduceGo.SetActive(false);
        }
    }

    /// <summary>
    /// Sets each icon's sibling index to its camera-space depth truncated to an int, so an icon at
    /// depth 12.7 gets index 12; UGUI draws later siblings over earlier ones, so deeper icons are
    /// drawn on top.
    /// </summary>
    void RefreshIconLayers()
    {
        GamePanelIconCom[] icons = GameObject.FindObjectsOfType<GamePanelIconCom>();

        for (int i = 0; i < icons.Length; i++)
        {
            Vector3 posRelativeCamera = Camera.main.transform.InverseTransformPoint(icons[i].transform.position);
            icons[i].transform.SetSiblingIndex((int)posRelativeCamera.z);
        }
    }

    /// <summary>
    /// The background is 190 wide while the double reward runs and 0 wide otherwise, which
    /// collapses it when the timer text is hidden.
    /// </summary>
    void RefreshDoubleRewardTime()
    {
        var remainSec = SaveStatic.GetRemainDoubleRewardSec();
        if (remainSec > 0)
        {
            var str = TimeUtils.GetTimeStrExact(remainSec);
            m_panel.DoubleRewardRemainTimeTxt.gameObject.SetActive(true);
            m_panel.DoubleRewardRemainTimeTxt.text = str;
            m_panel.DoubleRewardBGImg.rectTransform.sizeDelta = new Vector2(190, 60);
        }
        else
        {
            m_panel.DoubleRewardRemainTimeTxt.gameObject.SetActive(false);
            m_panel.DoubleRewardBGImg.rectTransform.sizeDelta = new Vector2(0, 60);
        }
    }

    void DisposeEvts()
    {
        EvtDispatcher.RemoveListener(Events.OnBuyNoAD, OnBuyNoAD);
        EvtDispatcher.RemoveListener(Events.OnQuickProduce, OnQuickProduce);
        EvtDispatcher.RemoveListener(Events.OnQuickSell, OnQuickSell);
        EvtDispatcher.RemoveListener(Events.OnLeaveBecauseFullQueue, OnLeaveBecauseFullQueue);
        EvtDispatcher.RemoveListener(Events.OnThiefSuccess, OnThiefSuccess);
        EvtDispatcher.RemoveListener(Events.OnLeaveBecauseNoGoods, OnLeaveBecauseNoGoods);
        EvtDispatcher.RemoveListener(Events.OnCreateProgress, OnCreateProgress);
        EvtDispatcher.RemoveListener(Events.OnProduceSpeedLvChange, OnProduceSpeedLvChange);
        EvtDispatcher.RemoveListener(Events.OnSellerNumChange, OnSellerNumChange);
        EvtDispatcher.RemoveListener(Events.OnSellSecLvChange, OnSellSecLvChange);
        EvtDispatcher.RemoveListener(Events.OnShopLvChange, OnShopLvChange);
        EvtDispatcher.RemoveListener(Events.OnBuyScholar, OnBuyScholar);
        EvtDispatcher.RemoveListener(Events.OnShowCoinNumEff, OnShowCoinNumEff);
        EvtDispatcher.RemoveListener(Events.OnCoinChange, OnCoinChange);
        EvtDispatcher.RemoveListener(Events.OnFinishQuest, OnFinishQuest);

        m_panel.TownInfoBtn.onClick.RemoveListener(OnClickTownInfo);
        m_panel.ConfigBtn.onClick.RemoveListener(OnClickConfig);
        m_panel.DiamondUpgradeBtn.onClick.RemoveListener(OnClickDiamondUpgrade);
        m_panel.DoubleRewardBtn.onClick.RemoveListener(OnClickDoubleReward);
        m_panel.ShopBtn.onClick.RemoveListener(OnClickShop);
        m_panel.TownUnlockBtn.onClick.RemoveListener(OnClickTownUnlockPanel);
        m_panel.ScholarBtn.onClick.RemoveListener(OnClickBuyScholar);

        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
    }

    /// <summary>
    /// args[0] must be a BasePersonCom; its face icon follows that person for 2 seconds.
    /// </summary>
    void OnLeaveBecauseFullQueue(object[] args)
    {
        var person = (BasePersonCom)args[0];
        AddFaceIcon(person.transform, GamePanelFaceItemCom.eFaceType.Full, 2);
    }

    /// <summary>
    /// Thief faces stay for 8 seconds, longer than the 2 used for customers.
    /// </summary>
    void OnThiefSuccess(object[] args)
    {
        var thief = (ThiefCom)args[0];
        AddFaceIcon(thief.transform, GamePanelFaceItemCom.eFaceType.Thief, 8);
    }

    void OnLeaveBecauseNoGoods(object[] args)
    {
        var person = (BasePersonCom)args[0];
        AddFaceIcon(person.transform, GamePanelFaceItemCom.eFaceType.NoGoods, 2);

        ShowNoGoodsTutorial();
    }

    /// <summary>
    /// Shows the stock tutorial once per save; if another tutorial UI is open, it retries with the
    /// delayed callback, rescheduling until it can be shown or SupportBehavior is gone.
    /// </summary>
    void ShowNoGoodsTutorial()
    {
        if (!SaveStatic.HasShowStockNotEnoughTutorial())
        {
            if (!TutorialMgr.HasOtherUI() && Mgr.uiMgr.Get<TutorialPanel>() == null)
            {
                TutorialMgr.AddStockNotEnoughTutorial();
                SaveStatic.SetShowStockNotEnoughTutorial(true);
            }
            else
            {
                if (SupportBehavior.inst != null)
                {
                    SupportBehavior.inst.AddCbAfter(1, ShowNoGoodsTutorial);
                }
            }
        }
    }

    /// <summary>
    /// args are the Transform to follow, a Vector3 offset and a float duration in seconds. The old
    /// bar is checked for null because a destroyed Unity object compares equal to null while its
    /// key is still in the dictionary.
    /// </summary>
    void OnCreateProgress(object[] args)
    {
        Transform t = (Transform)args[0];
        Vector3 offset = (Vector3)args[1];
        float sec = (float)args[2];

        if (progressDic.ContainsKey(t))
        {
            if (progressDic[t] != null)
            {
                GameObject.Destroy(progressDic[t]);
            }
            progressDic.Remove(t);
        }
        var go = AddProgressGo(t, offset, sec);
        progressDic.Add(t, go);
    }

    /// <summary>
    /// Clones the face template under the icon root, resets its local position and scale after
    /// reparenting, and gives it the root's size before it starts following t.
    /// </summary>
    void AddFaceIcon(Transform t, GamePanelFaceItemCom.eFaceType faceType, float sec = 2)
    {
        var faceGo = GameObject.Instantiate(m_panel.FaceGo);
        faceGo.transform.SetParent(m_panel.IconRoot.transform, true);
        faceGo.transform.localPosition = Vector3.zero;
        faceGo.transform.localScale = Vector3.one;
        faceGo.SetActive(true);
        SetIconRootWH(faceGo.GetComponent<GamePanelFaceItemCom>());
        faceGo.GetComponent<GamePanelFaceItemCom>().SetGo();
        faceGo.GetComponent<GamePanelFaceItemCom>().StartTrack(t, faceType, sec);
    }

    /// <summary>
    /// Passes the icon root's size and its x scale, so icons can map world positions into the
    /// root's space.
    /// </summary>
    void SetIconRootWH(GamePanelIconCom iconCom)
    {
        var rect = m_panel.IconRoot.GetComponent<RectTransform>();
        var w = rect.sizeDelta.x;
        var h = rect.sizeDelta.y;
        iconCom.SetWH(w, h, m_panel.IconRoot.transform.localScale.x);
    }

    public float GetLocalScaleValue()
    {
        return m_panel.IconRoot.transform.localScale.x;
    }

    /// <summary>
    /// InverseTransformVector converts t's world position with the root's rotation and scale only,
    /// without subtracting the root's own position; if the panel, root or t is null it returns
    /// zero.
    /// </summary>
    public Vector3 GetScreenUIPos(Transform t)
    {
        if (m_panel != null && m_panel.IconRoot != null && t != null)
        {
            return m_panel.IconRoot.transform.InverseTransformVector(t.position);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The total duration d is split into PROGRESS_CD and the rest, clamped at zero. Example: d of
    /// 3 gives 0.2 and 2.8, while d of 0.1 gives 0.2 and 0.
    /// </summary>
    GameObject AddProgressGo(Transform t, Vector3 offset, float d)
    {
        var go = GameObject.Instantiate(m_panel.ProgressGo);
        go.transform.SetParent(m_panel.IconRoot.transform, true);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        SetIconRootWH(go.GetComponent<GamePanelProgressCom>());
        go.GetComponent<GamePanelProgressCom>().StartCount(t, offset, PROGRESS_CD, Mathf.Clamp(d - PROGRESS_CD, 0, float.MaxValue));
        return go;
    }

    /// <summary>
    /// Closes TopBarPanel and removes all listeners before base.Close, so no handler runs against
    /// the closed panel.
    /// </summary>
    public override void Close()
    {
        Mgr.uiMgr.Close<TopBarPanel>(true, false);
        DisposeEvts();
        base.Close();
    }
}
