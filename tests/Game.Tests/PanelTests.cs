/*
 * Drives the running game as a returning player would. Each test boots with the new-player
 * tutorial marked as seen, opens a panel by tapping a scene object or a UI path, presses its
 * buttons, and checks the saved values and which panels remain open. Waits are counted in frames
 * through EngineLoop, except the reward flights, which count real time and so use RunRealTime. All
 * three classes share the GameTest fixture, so every test begins on its own empty save folder.
 */
using System.Numerics;
using Vector3 = UnityEngine.Vector3;
using CFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The panels (issue 6): each job from its start in the running game, through the panel's buttons.
public class PanelTests : GameTest
{
    [Fact]
    public void ShopInfoUpgradesAreBoughtWithCoinsAndBlockedWithout()
    {
        StartReturningPlayer();
        Assert.True(Device.TapScene("Root/Logic/Bakery"));
        ShopInfoPanel panel = Mgr.uiMgr.Get<ShopInfoPanel>();
        Assert.NotNull(panel);
        BigInteger coins = SaveStatic.GetCoin();
        BigInteger cost = SaveStatic.GetCurrentShopUpgradeCost(0);

        Tap(panel.GetUpgradeBtnTransform());
        Assert.Equal(2, SaveStatic.GetShopLv(0));
        // The cost was read before the tap, so coins fall by exactly the price of going from level
        // 1 to 2.
        Assert.Equal(coins - cost, SaveStatic.GetCoin());

        SaveStatic.SetCoin(0);
        // One frame lets the panel see the empty purse; Tap then reports that the button could not
        // be pressed, and the level stays 2.
        EngineLoop.Step();
        Assert.False(EventSystem.Tap(panel.GetUpgradeBtnTransform().gameObject));
        Assert.Equal(2, SaveStatic.GetShopLv(0));

        SaveStatic.SetCoin(100000);
        EngineLoop.Step();
        const string grid = "ShopInfoPanel/Root/Middle/DrawRoot/ViewRoot/Grid/";
        Assert.True(Device.ClickUI(grid + "UpgradeSpdItem(Clone)[2]/ConfirmBtn"));
        Assert.Equal(1, SaveStatic.GetShopSellLv(0, 0));
        Assert.True(Device.ClickUI(grid + "UpgradeItem(Clone)[2]/ConfirmBtn"));
        Assert.Equal(2, SaveStatic.GetShopSellerNum(0));

        Tap(panel.m_panel.CloseBtn);
        Assert.Null(Mgr.uiMgr.Get<ShopInfoPanel>());
    }

    [Fact]
    public void TheForSaleShopIsBoughtAndStartsWorking()
    {
        StartReturningPlayer();
        // The Weapon shop is still locked here, so the tap opens the single-shop purchase panel
        // rather than the info panel.
        Assert.True(Device.TapScene("Root/Logic/Weapon"));
        SingleShopUnlockPanel panel = Mgr.uiMgr.Get<SingleShopUnlockPanel>();
        BigInteger cost = SaveStatic.GetShopModelById(1).GetUnlockCostBigInt();
        BigInteger coins = SaveStatic.GetCoin();

        Tap(panel.m_panel.YesBtn);

        Assert.Null(Mgr.uiMgr.Get<SingleShopUnlockPanel>());
        Assert.True(SaveStatic.GetShopModelById(1).IsOpen());
        Assert.Equal(coins - cost, SaveStatic.GetCoin());
        SaveStatic.SetShopStock(1, 0);
        // Stock is emptied, then one production period plus half a second runs; either stock or a
        // non-empty queue shows that the shop is working.
        EngineLoop.Run(SaveStatic.GetCurrentProduceSecByShopId(1) + 0.5f);
        Assert.True(SaveStatic.GetShopStock(1) > 0 || SaveStatic.GetShopModelById(1).GetCurrentQueueNum() > 0);
    }

    [Fact]
    public void TheTownHallUnlocksShopsInOrderAndRaisesTheTraffic()
    {
        StartReturningPlayer();
        Assert.True(Device.TapScene("Root/Logic/TownHall"));
        ShopUnlockPanel panel = Mgr.uiMgr.Get<ShopUnlockPanel>();
        Assert.NotNull(panel);
        int ppm = SaveStatic.GetCurrentPersonNum();

        // One tap raises the person level to 1 and the current person number with it.
        Tap(panel.GetTownUpgradePersonBtnTransform());
        Assert.Equal(1, SaveStatic.GetPersonLv());
        Assert.True(SaveStatic.GetCurrentPersonNum() > ppm);

        SaveStatic.SetCoin(1000000);
        // GetComponentsInChildren counts from 0, so this is the third row: even with a million
        // coins its buy button stays disabled, as shops unlock in order.
        Assert.False(panel.m_panel.GetComponentsInChildren<ShopUnlockItemCom>()[2].buyBtn.interactable);
        // The clicked row buys shop 1 only; shop 2 stays locked.
        Assert.True(Device.ClickUI("ShopUnlockPanel/Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem(Clone)[2]/BuyBtn"));
        Assert.True(SaveStatic.GetShopModelById(1).IsOpen());
        Assert.False(SaveStatic.GetShopModelById(2).IsOpen());
    }

    [Fact]
    public void TownInfoShowsTheTownAndOneRowPerOpenShop()
    {
        StartReturningPlayer();
        EngineLoop.Run(5f);
        Assert.True(Device.ClickUI("GamePanel/Bottom/TownBtn"));
        TownInfoPanel panel = Mgr.uiMgr.Get<TownInfoPanel>();

        // Five town attribute rows and a single shop row, since only the Bakery is open at the
        // start.
        Assert.Equal(5, panel.attributes.Count);
        Assert.Single(panel.shopInfos);
        Assert.Contains(SaveStatic.GetCurrentPersonNum().ToString(), panel.attributes[1].attributeValueTxt.text);
        // A shop opened while the panel is up gets its own row at the next refresh.
        SaveStatic.UnlockShop(1);
        // The row is read straight after this coin change with no frame stepped, so this change is
        // the refresh that adds it.
        SaveStatic.SetCoin(SaveStatic.GetCoin() + 1);
        Assert.Equal(SaveStatic.GetShopModelById(1).GetName(), panel.shopInfos[1].titleTxt.text);
        Tap(panel.m_panel.CloseBtn);
        Assert.Null(Mgr.uiMgr.Get<TownInfoPanel>());
    }
}

public class PanelTests2 : GameTest
{
    [Fact]
    public void BuyingTheNextTownLoadsItsSceneAndResetsTheCoins()
    {
        StartReturningPlayer();
        // Kept so that the check below can see the scene change destroy it, through the engine's
        // null comparison.
        TownCom oldTown = Object.FindObjectOfType<TownCom>();
        // Town 1's price plus 5; after the move, the coins are set to 20000 whatever was left.
        SaveStatic.SetCoin(SaveStatic.GetTownById(1).GetUnlockCost() + 5);
        Assert.True(Device.ClickUI("GamePanel/Top/TownUnlockBtn"));

        Assert.True(Device.ClickUI("TownUnlockPanel/Root/Middle/DrawRoot/ViewRoot/Grid/TownUnlockItem(Clone)[2]/LockedGo/BuyBtn"));

        Assert.NotNull(Mgr.uiMgr.Get<CloudPanel>());
        Assert.Equal(1, SaveStatic.GetCurrentTownId());
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<S1_GameScene>()?.GetCurrentState() is S1_GameSceneStartState
            && oldTown == null && Mgr.uiMgr.Get<GamePanel>() != null, 30));
        Assert.Equal(20000, (int)SaveStatic.GetCoin());
        Assert.True(Object.FindObjectOfType<TownCom>().isInited);

        // A Bakery sale in the new town moves the serve quest one step.
        int sales = 0;
        // Counts only sales whose third argument is shop 0, the Bakery.
        EvtDispatcher.AddListener(Events.OnFinishSell, a => sales += (int)a[2] == 0 ? 1 : 0);
        BigInteger served = QuestHandler.GetQuestValue(1);
        Assert.True(EngineLoop.RunUntil(() => sales > 0, 60));
        // Quest 1's value rises by one for that sale, made in the new town's scene.
        Assert.Equal(served + 1, QuestHandler.GetQuestValue(1));
    }

    [Fact]
    public void DiamondUpgradesCostDiamondsAndRaiseTheirLevel()
    {
        // The diamond-upgrade quest, already done when the game starts.
        BootManagers();
        // Quest 16 is written into the save with value "1" before StartReturningPlayer boots
        // again, so it is current from the first frame.
        QuestInfo quests = Mgr.saveMgr.Load<QuestInfo>();
        quests.currentQuests.Add(new QuestProgress(16, "1"));
        Mgr.saveMgr.Save(quests);
        Restart();
        StartReturningPlayer();
        SaveStatic.SetDiamond(100);
        Assert.True(Device.ClickUI("GamePanel/Bottom/DiamondUpgradeBtn"));
        // The sixth row: all shops earn more per sale.
        const string row = "DiamondUpgradePanel/Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem(Clone)[6]/ConfirmBtn";
        // Read before the click, to check that the diamonds fall by exactly this amount.
        int cost = SaveStatic.GetDiamondModel().GetCurrentDiamondCost(eDiamondType.AllShopProfitUp);

        Assert.True(Device.ClickUI(row));
        Assert.Equal(1, SaveStatic.GetDiamondModel().GetLv(eDiamondType.AllShopProfitUp));
        Assert.Equal(100 - cost, SaveStatic.GetDiamond());
        Assert.Equal(1, (int)QuestHandler.GetQuestValue(16));

        SaveStatic.SetDiamond(0);
        EngineLoop.Step();
        // With no diamonds the click's result is ignored; what matters is that the level stays 1.
        Device.ClickUI(row);
        Assert.Equal(1, SaveStatic.GetDiamondModel().GetLv(eDiamondType.AllShopProfitUp));
    }

    [Fact]
    public void TheTopBarCreditsRewardsAfterTheirFlightAndListsIncomePerShop()
    {
        StartReturningPlayer();
        System.Numerics.BigInteger coins = SaveStatic.GetCoin();
        EvtDispatcher.Trigger(Events.OnCoinAnim, Vector3.zero, (System.Numerics.BigInteger)50);
        EvtDispatcher.Trigger(Events.OnDiamondAnim, Vector3.zero, 3);

        // Coins are checked with >= because the shops keep earning while the flight plays out in
        // real time.
        Assert.True(RunRealTime(() => SaveStatic.GetDiamond() == 3 && SaveStatic.GetCoin() >= coins + 50));

        TopBarPanel top = Mgr.uiMgr.Get<TopBarPanel>();
        Tap(top.m_panel.CoinBtn);
        Assert.True(top.m_panel.ProfitGo.activeSelf);
        Assert.Contains("/min", string.Join(" ", System.Array.ConvertAll(top.m_panel.ProfitGo.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text)));
    }

    [Fact]
    public void AFinishedQuestIsClaimedOnceAndTheNextStarts()
    {
        StartReturningPlayer();
        // The second row: serve 10 at the Bakery, one sale short.
        QuestHandler.SetQuestValue(1, 9);
        Assert.True(EngineLoop.RunUntil(() => QuestHandler.GetQuestById(1).IsFinish(), 60));
        Assert.True(Device.ClickUI("GamePanel/Top/QuestBtn"));
        QuestPanel panel = Mgr.uiMgr.Get<QuestPanel>();
        var rewards = new System.Collections.Generic.List<object>();
        EvtDispatcher.AddListener(Events.OnCoinAnim, a => rewards.Add(a[1]));

        const string getBtn = "QuestPanel/Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem(Clone)[2]/GetBtn";
        Assert.True(Device.ClickUI(getBtn));

        Assert.Equal(new object[] { (System.Numerics.BigInteger)100 }, rewards);
        Assert.DoesNotContain(QuestHandler.GetCurrentQuest(), q => q.id == 1);
        Assert.Contains(QuestHandler.GetCurrentQuest(), q => q.id == 3);
        // The claimed row's button can no longer be clicked, and quest 3 has taken quest 1's
        // place, leaving three rows.
        Assert.False(Device.ClickUI(getBtn));
        Assert.Equal(3, panel.m_panel.GetComponentsInChildren<QuestItemCom>().Length);
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        StartReturningPlayer();
        Assert.True(Device.ClickUI("GamePanel/Top/ConfigBtn"));
        ConfigPanel panel = Mgr.uiMgr.Get<ConfigPanel>();

        // Each tap flips its setting once, and the results are read back from the save rather than
        // from the panel.
        Tap(panel.m_panel.soundToggle.btn);
        Tap(panel.m_panel.musicToggle.btn);
        Tap(panel.m_panel.perspectiveToggle.btn);

        SettingInfo s = Mgr.saveMgr.Load<SettingInfo>();
        Assert.False(s.sound);
        Assert.False(s.bgm);
        Assert.True(s.perspective);
        Assert.False(Camera.main.orthographic);
    }

    [Fact]
    public void EscapeClosesOpenPanelsElseAsksToQuit()
    {
        StartReturningPlayer();
        Assert.True(Device.ClickUI("GamePanel/Bottom/TownBtn"));
        // With a panel open, Escape only closes it and no quit dialog appears.
        Device.PressKey(KeyCode.Escape);
        Assert.Null(Mgr.uiMgr.Get<TownInfoPanel>());
        Assert.Null(Mgr.uiMgr.Get<QuitPanel>());

        Device.PressKey(KeyCode.Escape);
        QuitPanel quit = Mgr.uiMgr.Get<QuitPanel>();
        Assert.NotNull(quit);
        Tap(quit.m_panel.LeaveBtn);
        Assert.True(EngineLoop.hasQuit);
    }

    [Fact]
    public void RateUsComesWhenDueAndFollowsTheStars()
    {
        StartReturningPlayer();
        EngineLoop.Run(1f);
        Assert.Null(Mgr.uiMgr.Get<RateusPanel>());
        // After this call, one second of frames is enough for the rating panel to appear, which it
        // did not before.
        PlayerStatic.AddRateTimeAfterHour(-1);
        EngineLoop.Run(1f);
        RateusPanel panel = Mgr.uiMgr.Get<RateusPanel>();
        Assert.NotNull(panel);

        Tap(panel.m_panel.cancelBtn);
        Assert.Null(Mgr.uiMgr.Get<RateusPanel>());
        Assert.True(PlayerStatic.GetNextRateUsTime() > System.DateTime.Now);

        PlayerStatic.AddRateTimeAfterHour(-1);
        EngineLoop.Run(1f);
        panel = Mgr.uiMgr.Get<RateusPanel>();
        // The third star leads to a mailto: link and marks the game as rated.
        Tap(panel.m_panel.stars[2]);
        Tap(panel.m_panel.rateBtn);
        Assert.True(PlayerStatic.HasRateUs());
        Assert.StartsWith("mailto:", Application.openedUrls[Application.openedUrls.Count - 1]);

        // Cleared so that [0] is the link opened by the five-star rating below.
        Application.openedUrls.Clear();
        PlayerStatic.SetHasRateUs(false);
        PlayerStatic.AddRateTimeAfterHour(-1);
        EngineLoop.Run(1f);
        panel = Mgr.uiMgr.Get<RateusPanel>();
        Tap(panel.m_panel.stars[4]);
        Tap(panel.m_panel.rateBtn);
        Assert.StartsWith("market://", Application.openedUrls[0]);
    }
}
