/*
 * Drives the game's reward-video and reward offers end to end through the GameTest harness. Each
 * test boots the managers or starts a returning player, advances time with EngineLoop.Step, Run or
 * RunUntil, taps panels and scene objects, and then checks values read back through SaveStatic and
 * PlayerStatic plus counts gathered by EvtDispatcher listeners. Where a test switches
 * RewardedVideoAd.fill or the no-ads flag, it sets them back before its checks.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using TaurusXAdSdk.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Vector3 = UnityEngine.Vector3;

// Reward videos and rewards (issue 7): jobs 13-16 and 22 from the running game.
public class RewardTests : GameTest
{
    [Fact]
    public void RewardVideosLoadShowAndRewardAndNoAdsOwnersPassWithoutOne()
    {
        BootManagers();
        EngineLoop.Step();
        var results = new List<bool>();
        int finished = 0;
        EvtDispatcher.AddListener(Events.OnFinishRewardVideo, a => finished++);
        Assert.True(Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD());

        // Showing uses up the loaded video, so readiness is false at once; the callback receives
        // true for this show.
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_Test", results.Add);
        Assert.False(Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD());
        // With no fill and no no-ads purchase the next show gets false; setting no-ads makes the
        // one after it pass with true.
        RewardedVideoAd.fill = false;
        EngineLoop.Run(0.2f);
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_Test", results.Add);
        SaveStatic.SetNoAD(true);
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_Test", results.Add);
        SaveStatic.SetNoAD(false);
        RewardedVideoAd.fill = true;
        Assert.False(Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD());
        EngineLoop.Step();
        Assert.True(Mgr.adMgr.IsRewardADReadyOrHasBoughtNoAD());

        // Trace: the three calls give true, false, true, yet OnFinishRewardVideo fired and today's
        // watch count rose only once.
        Assert.Equal(new[] { true, false, true }, results);
        Assert.Equal(1, finished);
        Assert.Equal(1, PlayerStatic.GetTodayWatchRewardADCount());
        Assert.Contains(Umeng.Analytics.events, e => e.StartsWith("RewardVideo_Test "));

        // Yesterday's videos do not count for today; today's each count once.
        PlayerRecordInfo record = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // Moving the last watch to yesterday makes the stored count stale: the two shows that
        // follow, with a step between to reload, would give 3 if the old 1 carried over, so 2
        // shows it was reset.
        record.lastWatchADTime = TimeUtils.GetDateTimeStr(DateTime.Now.AddDays(-1));
        Mgr.saveMgr.Save(record);
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_Test", results.Add);
        EngineLoop.Step();
        Mgr.adMgr.ShowRewardADOrNoADPass("RewardVideo_Test", results.Add);
        Assert.Equal(2, PlayerStatic.GetTodayWatchRewardADCount());
    }

    [Fact]
    public void NoGoodsDeparturesOfferQuickProduceWhichAVideoGrants()
    {
        StartReturningPlayer();
        // The run lasts one second past RewardVideoEventHandler.DURATION_SEC, so whatever that
        // duration times has ended before the departures are raised.
        EngineLoop.Run(RewardVideoEventHandler.DURATION_SEC + 1);
        BasePersonCom person = UnityEngine.Object.FindObjectOfType<BasePersonCom>();
        EvtDispatcher.Trigger(Events.OnLeaveBecauseNoGoods, person);
        EvtDispatcher.Trigger(Events.OnLeaveBecauseNoGoods, person);
        EngineLoop.Step();

        Assert.True(Device.ClickUI("GamePanel/Top/MsgLeftBar/QuickProduceVideo"));
        RewardVideoGiftPanel gift = Mgr.uiMgr.Get<RewardVideoGiftPanel>();
        Tap(gift.m_panel.VideoBtn);

        Assert.True(GameStatic.quickProduce);
        // Stock starts at zero and every sale puts one unit back, so only production can bring it
        // to 3 within 2.1 seconds.
        SaveStatic.SetShopStock(0, 0);
        EvtDispatcher.AddListener(Events.OnFinishSell, a => SaveStatic.SetShopStock(0, SaveStatic.GetShopStock(0) + 1));
        EngineLoop.Run(2.1f);
        Assert.True(SaveStatic.GetShopStock(0) >= 3);
        // A second boost granted meanwhile runs its full time after the first one's ends.
        EvtDispatcher.Trigger(Events.OnQuickProduce, GameStatic.GetQuickProduceSec());
        // Trace with boost length S: this check falls 2.1 + S - 1.5 = S + 0.6 seconds after the
        // video, when the first boost alone would be over, so the flag still being on comes from
        // the second grant; the next check falls at S + 2.6.
        EngineLoop.Run(GameStatic.GetQuickProduceSec() - 1.5f);
        Assert.True(GameStatic.quickProduce);
        EngineLoop.Run(2f);
        Assert.False(GameStatic.quickProduce);
    }

    [Fact]
    public void QuickSellAtAPubMarksItsWaitersAndLeavesClosedTablesClosed()
    {
        BootManagers();
        var pub = new GameObject("Pub").AddComponent<PubSellAreaCom>();
        for (int i = 0; i < 2; i++)
        {
            pub.tables.Add(new GameObject("Table" + i).transform);
            new GameObject("ServePos").transform.SetParent(pub.tables[i]);
        }
        for (int i = 0; i < 3; i++)
        {
            pub.waiters.Add(new GameObject("Waiter" + i).AddComponent<WaiterCom>());
        }
        pub.InitSellArea(0, 3, 1, 1f, 1f);
        pub.SetOpen(true);
        pub.SetMaxQueueNum(1);

        // The test expects the quick-sell effect to leave the second table inactive and give each
        // of the three waiters exactly one child; Assert.Single counts a Transform's children.
        pub.AddQuickSellEff(5f);

        Assert.True(pub.tables[0].gameObject.activeSelf);
        Assert.False(pub.tables[1].gameObject.activeSelf);
        Assert.All(pub.waiters, w => Assert.Single(w.transform));
    }

    [Fact]
    public void AMorePersonsVideoSendsAShipWithItsPeople()
    {
        StartReturningPlayer();
        SaveStatic.SetShowShipTutorial(true);
        int released = 0;
        EvtDispatcher.AddListener(Events.OnCreatePersonAtPos, a => released++);
        Assert.True(EngineLoop.RunUntil(() => Mgr.uiMgr.GetRoot().Find("GamePanel/Top/MsgLeftBar/MorePersonVideo") != null, 60));

        Assert.True(Device.ClickUI("GamePanel/Top/MsgLeftBar/MorePersonVideo"));
        RewardVideoGiftPanel gift = Mgr.uiMgr.Get<RewardVideoGiftPanel>();
        // The number shown on the offer panel is how many people must arrive; each
        // OnCreatePersonAtPos adds one until the two match.
        int num = int.Parse(gift.m_panel.morePersonNumTxt.text);
        Tap(gift.m_panel.VideoBtn);

        Assert.NotNull(UnityEngine.Object.FindObjectOfType<ShipCom>());
        Assert.True(EngineLoop.RunUntil(() => released == num, 120));
        Assert.InRange(num, 20, 29);
    }

    [Fact]
    public void EachQuickCoinOfferSendsADeliverymanWhoBringsCoinsOnATap()
    {
        StartReturningPlayer();
        for (int offer = 1; offer <= 2; offer++)
        {
            // Totals are taken only after the deliveryman arrives, so the grant below is measured
            // alone.
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<GoldDeliverymanCom>()?.arrived == true, 300), "no deliveryman for offer " + offer);
            BigInteger coins = SaveStatic.GetCoin();
            long diamonds = SaveStatic.GetDiamond();

            Assert.True(Device.TapScene("Root/GoldDelivery/Man(Clone)"));
            RewardVideoGiftPanel gift = Mgr.uiMgr.Get<RewardVideoGiftPanel>();
            Tap(gift.m_panel.quickCoinGetBtn);

            // Either outcome is accepted, more coins or exactly 20 more diamonds, and the wait
            // runs in real time.
            Assert.True(RunRealTime(() => SaveStatic.GetCoin() > coins || SaveStatic.GetDiamond() == diamonds + 20));
            // Each claim uses one free quick-coin time, so after offer n the count is the default
            // minus n.
            Assert.Equal(FreeADSaveInfoTimes() - offer, SaveStatic.GetFreeQuickCoinTime());
            // He must be gone before the next round, or FindObjectOfType would return the same,
            // already arrived man.
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<GoldDeliverymanCom>() == null, 60), "the deliveryman did not go home");
        }
    }

    /// <summary>
    /// Reads the default from a freshly initialised FreeADSaveInfo, so the expectation follows
    /// InitDefault rather than a fixed number.
    /// </summary>
    private static int FreeADSaveInfoTimes()
    {
        var info = new FreeADSaveInfo();
        info.InitDefault();
        return info.freeQuickCoinTime;
    }

    [Fact]
    public void DoubleRewardVideosAddAnHourUpToSixAndSixGiveFortyDiamonds()
    {
        StartReturningPlayer();
        Assert.True(Device.ClickUI("GamePanel/Bottom/DoubleRewardBtn"));
        DoubleRewardPanel panel = Mgr.uiMgr.Get<DoubleRewardPanel>();
        BigInteger profit = SaveStatic.GetShopProfitById(0);

        for (int i = 0; i < 7; i++)
        {
            Tap(panel.m_panel.VideoBtn);
            EngineLoop.Run(0.1f);
        }

        // Seven videos double the profit once, not per video, and the remaining time stays at the
        // six-hour cap; the 60-second slack covers time passing during the test.
        Assert.Equal(profit * 2, SaveStatic.GetShopProfitById(0));
        Assert.InRange(SaveStatic.GetRemainDoubleRewardSec(), 6 * 3600 - 60, 6 * 3600);
        Tap(panel.m_panel.GetGemBtn);
        Assert.True(RunRealTime(() => SaveStatic.GetDiamond() == 40));
    }

    [Fact]
    public void AfterTenMinutesAwayTheOfflineRewardOffersOneTwoOrThreeTimes()
    {
        BootManagers();
        // AutoSave writes the tutorial flag before the record is loaded and edited, so the
        // restarted game sees both changes.
        SaveStatic.SetShowNewTutorial(true);
        Mgr.saveMgr.AutoSave();
        var record = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // Thirty minutes away is past the ten-minute threshold, so the offline panel opens after
        // the restart.
        record.lastLeaveGameDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddMinutes(-30));
        Mgr.saveMgr.Save(record);
        Restart();
        StartGame();
        BigInteger reward = SaveStatic.GetOfflineReward();
        EngineLoop.Run(1f);
        OfflineRewardPanel panel = Mgr.uiMgr.Get<OfflineRewardPanel>();
        Assert.NotNull(panel);
        var paid = new List<object>();
        EvtDispatcher.AddListener(Events.OnCoinAnim, a => paid.Add(a[1]));

        // The plain collect button does not take the tap here; the video button pays double in one
        // OnCoinAnim and closes the panel, which stays closed a second later.
        Assert.False(EventSystem.Tap(panel.m_panel.CollectBtn.gameObject));
        Tap(panel.m_panel.VideoBtn);

        Assert.Equal(new object[] { reward * 2 }, paid);
        Assert.Null(Mgr.uiMgr.Get<OfflineRewardPanel>());
        EngineLoop.Run(1f);
        Assert.Null(Mgr.uiMgr.Get<OfflineRewardPanel>());
    }

    [Fact]
    public void TheArmyAsksThenWaitsSixHoursAndPaysThreeTimesForDiamonds()
    {
        StartReturningPlayer();
        SaveStatic.SetHasShownSignupTutorial(true);
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<CommanderCom>()?.state == eArmyState.Wait, 120));

        Assert.True(Device.TapScene("Root/SignUp/Models(Clone)/Commander"));
        SignupPanel panel = Mgr.uiMgr.Get<SignupPanel>();
        // Agreeing starts a six-hour wait; tapping the soldier and the 2-hour button later brings
        // it down to four.
        Tap(panel.m_panel.YesBtn);
        Assert.InRange(SaveStatic.GetSecToGetSignupReward(), 6 * 3600 - 60, 6 * 3600);

        Assert.True(Device.TapScene("Root/SignUp/ClickableSolider"));
        panel = Mgr.uiMgr.Get<SignupPanel>();
        Tap(panel.m_panel.Reduce2HBtn);
        Assert.InRange(SaveStatic.GetSecToGetSignupReward(), 4 * 3600 - 60, 4 * 3600);

        SaveStatic.SetSignupRewardAt(DateTime.Now.AddSeconds(1));
        // Trace: 25 diamonds minus the 20 the diamond button costs leaves 5; the pay is five
        // minutes of current profit per minute, tripled.
        SaveStatic.SetDiamond(25);
        BigInteger reward = NumberUtils.Mutifloat(SaveStatic.GetCurrentProfitPreMin(), 5);
        var paid = new List<object>();
        EvtDispatcher.AddListener(Events.OnCoinAnim, a => paid.Add(a[1]));
        Assert.True(RunRealTime(() => panel.m_panel.GetGo.activeSelf));
        EngineLoop.Step();
        Tap(panel.m_panel.DiamondBtn);

        Assert.Equal(new object[] { reward * 3 }, paid);
        Assert.Equal(5, SaveStatic.GetDiamond());
        Assert.True(SaveStatic.HasGetSignupReward());
    }
}
