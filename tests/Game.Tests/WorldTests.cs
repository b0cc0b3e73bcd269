/*
 * Runs game-wide services and components as their callers would. WorldTests checks local
 * notifications, analytics tagging, the mini shop, the thief and the daily check-in inside a
 * started game. CalledPartsTests builds objects by hand, such as a demo menu, boats, baskets, a
 * chest, a dragon, small UI scripts, the tutorial kit and the Java install-referrer bridge, and
 * drives them with EngineLoop steps, SendMessage and taps. Lists such as
 * UniLocalNotification.scheduled, Application.openedUrls and AndroidJavaObject.calls record what
 * the code asked of the platform.
 */
using System;
using System.Collections.Generic;
using CFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Issue 8: notifications, analytics, the mini shop, the thief and the daily check-in in the game.
public class WorldTests : GameTest
{
    [Fact]
    public void PauseAndQuitScheduleTwoMessagesAndResumeClearsThem()
    {
        StartReturningPlayer();
        // Notifications left from start-up are cancelled so only the pause's are counted.
        UniLocalNotification.CancelAll();

        EngineLoop.SendApplicationPause(true);
        // Pausing schedules two, in this order: one after the limited offline seconds and one
        // after 24 hours; resuming clears both, and quitting schedules two again.
        Assert.Equal(new[] { SaveStatic.GetLimitedOfflineSec(), 24 * 3600 }, UniLocalNotification.scheduled.ConvertAll(n => n.delaySec));
        EngineLoop.SendApplicationPause(false);
        Assert.Empty(UniLocalNotification.scheduled);

        Application.Quit();
        Assert.Equal(2, UniLocalNotification.scheduled.Count);
    }

    [Fact]
    public void AnalyticsEventsReachTheHandlersWithTheirDayTag()
    {
        BootManagers();
        Assert.Equal("YOUR_APPSFLYER_DEV_KEY", AppsFlyer.devKey);

        Mgr.analyMgr.Event("Data_Test");

        // The logged entry is the event name, a space, then name=Day_N with N the signup day
        // count.
        Assert.Contains("Data_Test Data_Test=Day_" + PlayerStatic.GetSignupDays(), Umeng.Analytics.events);
    }

    [Fact]
    public void TheMiniShopCountsForTheMarketQuestAfterItsCooldownAndDrawsIdlePeople()
    {
        BootManagers();
        QuestInfo quests = Mgr.saveMgr.Load<QuestInfo>();
        // The quest progress is saved before Restart, so the started game loads it.
        quests.currentQuests.Add(new QuestProgress(7, "0"));
        Mgr.saveMgr.Save(quests);
        Restart();
        StartReturningPlayer();
        MiniShopCom mini = Object.FindObjectOfType<MiniShopCom>();

        Assert.True(EngineLoop.RunUntil(() => mini.currentState == eMiniShopState.OnShow, 60));
        // Two taps on the shown mini shop raise quest 7 by one and put the shop into its cooldown;
        // it then draws an idle person within 120 seconds.
        Assert.True(Device.TapScene("Root/Logic/MiniShop"));
        Assert.True(Device.TapScene("Root/Logic/MiniShop"));

        Assert.Equal(1, (int)QuestHandler.GetQuestValue(7));
        Assert.Equal(eMiniShopState.CD, mini.currentState);
        Assert.True(EngineLoop.RunUntil(() => mini.hasPerson, 120));
    }

    [Fact]
    public void AThiefComesStealsShowsHisFaceAndATapOffersTheCatchReward()
    {
        StartReturningPlayer();
        TownCom town = Object.FindObjectOfType<TownCom>();
        int thefts = 0, rewards = 0;
        EvtDispatcher.AddListener(Events.OnThiefSuccess, a => thefts++);
        EvtDispatcher.AddListener(Events.OnThiefReward, a => rewards++);

        Assert.True(EngineLoop.RunUntil(() => thefts == 1, 120));
        // After one successful theft a face item shows the thief icon; a world tap on him opens
        // the gift panel, whose button fires OnThiefReward once.
        Assert.Contains(Object.FindObjectsOfType<GamePanelFaceItemCom>(), f => f.thiefGo.activeSelf);
        Device.TapWorld(town.thiefCom.transform.position);
        RewardVideoGiftPanel gift = Mgr.uiMgr.Get<RewardVideoGiftPanel>();
        Assert.True(EventSystem.Tap(gift.m_panel.quickCoinGetBtn.gameObject));

        Assert.Equal(1, rewards);
        EngineLoop.Step();
        // == null is used because Unity's overloaded equality reports a destroyed object as null
        // while the reference itself is not.
        Assert.True(town.thiefCom == null);
    }

    [Fact]
    public void TheDailyCheckInCountsOncePerCalendarDay()
    {
        BootManagers();
        // Trace: the first sign-up today succeeds and a second fails; with the last date moved to
        // yesterday a new one succeeds and the day count becomes 2.
        Assert.True(PlayerStatic.CanSignup());
        Assert.True(PlayerStatic.Signup());
        Assert.False(PlayerStatic.CanSignup());
        Assert.False(PlayerStatic.Signup());

        var record = Mgr.saveMgr.Load<PlayerRecordInfo>();
        record.lastSignupDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddDays(-1));
        Mgr.saveMgr.Save(record);
        Assert.True(PlayerStatic.Signup());
        Assert.Equal(2, PlayerStatic.GetSignupDays());
    }
}

// Issue 8: code no game path starts, run as its caller would (jobs 29, 30, 32, 33).
public class CalledPartsTests : GameTest
{
    [Fact]
    public void TheDemoMenuLoadsTheSceneOfTheButtonPressed()
    {
        var loaded = new List<string>();
        foreach (string s in new[] { "AnalyticsEntry", "PushDemo", "SocialDemo" })
        {
            // Each registered scene records its name when loaded, so the list shows only the load
            // the pushed button asked for.
            EngineLoop.RegisterScene(s, () => loaded.Add(s));
        }
        new GameObject("Entry").AddComponent<Entry>();
        EngineLoop.Step();

        GUI.Click("Push");
        EngineLoop.Run(0.5f);

        Assert.Equal(new[] { "PushDemo" }, loaded);
    }

    [Fact]
    public void TheBoatFollowsItsWaypointsAndTheWorkerDrivesTheBasket()
    {
        var boat = new GameObject("Boat").AddComponent<BoatCom>();
        // The boat waits 0.2 seconds at each of three points; the worker's route has two waypoints
        // 0.6 seconds apart, and reaching waypoint 1 plays the basket, whose two points are both
        // the origin.
        boat.vecs = new List<Vector3> { Vector3.zero, new Vector3(3, 0, 0), new Vector3(3, 0, 3) };
        boat.delays = new List<float> { 0.2f, 0.2f, 0.2f };

        var worker = new GameObject("Worker");
        var agent = worker.AddComponent<UnityEngine.AI.NavMeshAgent>();
        var basket = new GameObject("Basket").AddComponent<BasketCom>();
        basket.vecs = new List<Vector3> { Vector3.zero, Vector3.zero };
        basket.gem = new GameObject("Gem");
        var anim = new GameObject("Anim").AddComponent<ShopMoveAnimCom>();
        anim.agent = agent;
        anim.wayPoints = new List<Transform> { new GameObject("W0").transform, new GameObject("W1").transform };
        anim.wayPoints[1].position = new Vector3(2, 0, 0);
        anim.delaySecs = new List<float> { 0.6f, 0.6f };
        anim.events = new List<WayPointEvent> { new WayPointEvent { id = 1, anim = basket.gameObject } };
        EngineLoop.Step();
        anim.Play();

        // Trace: after 0.5 seconds the basket has passed both points, index 2, and the boat has
        // left its first point, index 1; the basket then wraps back to 0.
        EngineLoop.Run(0.5f);
        Assert.Equal(2, basket.currentIndex);
        Assert.Equal(1, boat.currentIndex);
        Assert.True(EngineLoop.RunUntil(() => basket.currentIndex == 0, 5));
        // Reset sends the worker back to the start of his route.
        anim.Reset();
        anim.Play();
        Assert.Equal(0, anim.currentWay);
        Assert.Equal(anim.wayPoints[0].position, agent.transform.position);
        Assert.True(EngineLoop.RunUntil(() => boat.currentIndex == 2, 5));
        Assert.True(EngineLoop.RunUntil(() => boat.currentIndex == 0, 5));

        // A boat placed later still waits at its first point; a paused basket stays where it is.
        var late = new GameObject("LateBoat").AddComponent<BoatCom>();
        late.vecs = new List<Vector3> { Vector3.zero, new Vector3(3, 0, 0) };
        late.delays = new List<float> { 1f };
        var slow = new GameObject("SlowBasket").AddComponent<BasketCom>();
        slow.vecs = new List<Vector3> { Vector3.zero, Vector3.one };
        slow.gem = new GameObject("Gem");
        EngineLoop.Run(0.5f);
        // Half a second into a 1-second delay the late boat is still at index 0.
        Assert.Equal(0, late.currentIndex);
        slow.DOPause();
        Vector3 paused = slow.transform.localPosition;
        EngineLoop.Run(0.5f);
        Assert.Equal(paused, slow.transform.localPosition);
        slow.DOPlay();
        EngineLoop.Run(0.5f);
        Assert.NotEqual(paused, slow.transform.localPosition);
    }

    [Fact]
    public void TheChestIsTappedAndHidesAndTheDragonHoldsPeopleNearIt()
    {
        StartReturningPlayer();
        EngineLoop.Run(3f);
        var chest = new GameObject("Chest");
        chest.AddComponent<BoxCollider>();
        ChestCom chestCom = chest.AddComponent<ChestCom>();
        int clicked = 0;
        EvtDispatcher.AddListener(Events.OnChestClicked, a => clicked++);
        // The show animation scales the chest to 1.5 within 0.6 seconds; the last argument
        // compares to two decimal places.
        chestCom.ShowAnimOn();
        EngineLoop.Run(0.6f);
        Assert.Equal(1.5f, chest.transform.localScale.x, 2);

        // SendMessage calls OnClick as a tap would; it fires OnChestClicked once and hides the
        // chest.
        chest.SendMessage("OnClick");
        EngineLoop.Run(0.6f);
        Assert.Equal(1, clicked);
        Assert.False(chest.activeSelf);

        BasePersonCom person = Object.FindObjectOfType<TownCom>().AddPerson(new Vector3(-20, 0, 0), ePersonComeFrom.Normal);
        int fullQueueFaces = 0;
        EvtDispatcher.AddListener(Events.OnLeaveBecauseFullQueue, a => fullQueueFaces++);
        var dragon = new GameObject("Dragon");
        // Placed on the person, the dragon stops him within two steps and raises full-queue
        // departures.
        dragon.transform.position = person.transform.position;
        DragonCom dragonCom = dragon.AddComponent<DragonCom>();
        EngineLoop.Step();
        EngineLoop.Step();
        Assert.Equal(0, person.GetAgent().speed);
        Assert.True(fullQueueFaces > 0);
        // autoRun is off so no new people arrive; after OnComplete the held person's walk speed
        // returns within 2.5 seconds and the dragon hides.
        Object.FindObjectOfType<TownCom>().autoRun = false;
        dragonCom.OnComplete();
        EngineLoop.Run(2.5f);
        Assert.Equal(GameStatic.GetPersonWalkSpeed(), person.GetAgent().speed);
        Assert.True(EngineLoop.RunUntil(() => !dragon.activeSelf, 30));
    }

    [Fact]
    public void TheSmallUIScriptsDoWhatTheyAreWrittenFor()
    {
        // The text is found by its name: after one step the responder has copied its package title
        // into it.
        var title = new GameObject("Text Package Title").AddComponent<Text>();
        var responder = new GameObject("Responder").AddComponent<GE_UIResponder>();
        responder.m_PackageTitle = "Idle town";
        var toggle = new GameObject("Toggle").AddComponent<GE_ToggleFullScreenUI>();
        var shower = new GameObject("NavMesh").AddComponent<NavMeshShower>();
        var child = new GameObject("Mesh");
        child.transform.SetParent(shower.transform);
        Renderer renderer = child.AddComponent<Renderer>();
        var scroll = new GameObject("Scroll");
        ScrollRect rect = scroll.AddComponent<ScrollRect>();
        ScrollRectPosition pos = scroll.AddComponent<ScrollRectPosition>();
        pos.grid = new GameObject("Grid");
        pos.grid.transform.localPosition = new Vector3(5, 5, 0);
        var buttonGo = new GameObject("Button");
        buttonGo.AddComponent<Button>();
        ParticleSystem eff = new GameObject("Eff").AddComponent<ParticleSystem>();
        buttonGo.AddComponent<ButtonClickEffectCom>().clickEff = eff;
        EngineLoop.Step();

        Assert.Equal("Idle town", title.text);
        responder.OnButton_AssetName();
        Assert.Equal(responder.m_TargetURL, Application.openedUrls[Application.openedUrls.Count - 1]);
        Assert.True(toggle.gameObject.activeSelf);
        shower.HideRenderer();
        Assert.False(renderer.enabled);
        shower.ShowRenderer();
        Assert.True(renderer.enabled);
        // After the first step elasticity is 0 and the grid sits at the origin; 0.6 seconds later
        // elasticity is 0.1 and ScrollRectPosition has removed itself.
        Assert.Equal(0f, rect.elasticity);
        Assert.Equal(Vector3.zero, pos.grid.transform.localPosition);
        EngineLoop.Run(0.6f);
        Assert.Equal(0.1f, rect.elasticity);
        Assert.Null(scroll.GetComponent<ScrollRectPosition>());
        Assert.True(EventSystem.Tap(buttonGo));
        Assert.Equal(1, eff.playCount);
    }

    [Fact]
    public void TheTutorialKitRecordsAFinishedHandTutorialAndAPanelTutorialPausesUntilItsPanelCloses()
    {
        BootManagers();
        // The kit stores progress through the save manager; OnTutorial's argument picks tutorial
        // 0, a tap hand, or 1, a panel tutorial for TipPanel.
        var manager = new TutorialManager(Mgr.saveMgr);
        manager.AddTutorial(new HandTutorial(eTutorialHandType.Tap, Vector3.zero, Vector3.one));
        manager.AddTutorial(new PanelTutorial<TipPanel>(true));
        manager.Init();

        EvtDispatcher.Trigger(Events.OnTutorial, 0);
        TutorialHandPanel hand = Mgr.uiMgr.Get<TutorialHandPanel>();
        EngineLoop.Run(0.5f);
        // The hand's scale has moved off 1, so its animation runs; tapping its trigger closes the
        // hand panel and records tutorial 0 as done.
        Assert.NotEqual(1f, hand.m_panel.handContainer.localScale.x);
        Assert.True(EventSystem.Tap(hand.m_panel.evtTrigger.gameObject));
        Assert.Null(Mgr.uiMgr.Get<TutorialHandPanel>());
        Assert.Equal(1, Mgr.saveMgr.Load<PlayerRecordInfo>().tutorialRecord[0]);

        EvtDispatcher.Trigger(Events.OnTutorial, 1);
        // While TipPanel is open time is stopped; closing it and one step restore the time scale
        // and record tutorial 1.
        Assert.NotNull(Mgr.uiMgr.Get<TipPanel>());
        Assert.Equal(0f, Time.timeScale);
        Mgr.uiMgr.Close<TipPanel>();
        EngineLoop.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { 1, 1 }, Mgr.saveMgr.Load<PlayerRecordInfo>().tutorialRecord);
    }

    [Fact]
    public void TheInstallReferrerReplyReachesTheCallbackOnce()
    {
        var replies = new List<string>();
        JavaUnityManager.inst.Init();
        // Java calls from Init are cleared so the check sees only the referrer request.
        AndroidJavaObject.calls.Clear();

        JavaUnityManager.inst.GetInstallRef(replies.Add);
        GameObject.Find(JavaUnityManager.NAME).SendMessage("OnReceiveInstallRef", "{\"ref\":\"store\"}");
        GameObject.Find(JavaUnityManager.NAME).SendMessage("OnReceiveInstallRef", "again");

        Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith(JavaUnityManager.JAVA_CLASS + "." + JavaUnityManager.GET_INSTALL_REF));
        // The callback receives only the first reply; the second is not passed on.
        Assert.Equal(new[] { "{\"ref\":\"store\"}" }, replies);
    }
}
