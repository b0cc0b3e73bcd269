/*
 * Plays the game's tutorials the way a player would. Field reads private fields by reflection, and
 * Follow uses it to see the TutorialPanel's current step and act on it while stepping the engine
 * loop. Tests trigger a tutorial, run Follow, then check the step kinds it returned and the save
 * flags, panels and town state left behind.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The tutorials (issue 8, job 19), played as a player follows them.
public class TutorialTests : GameTest
{
    private static T Field<T>(object o, string name)
    {
        // Walks up the type chain because GetField does not return private fields declared on a
        // base class; no match anywhere throws MissingFieldException, and a field of another type
        // fails the cast.
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new System.MissingFieldException(name);
    }

    /// <summary>
    /// Does what each step asks: taps "continue" under a text, taps the target a click step points
    /// at; returns the kinds of step met, in order.
    /// </summary>
    private static List<string> Follow(TutorialPanel panel, float maxSeconds)
    {
        var steps = new List<string>();
        // The limit is measured with Time.time; the loop also stops once the panel is closed or
        // replaced.
        float end = Time.time + maxSeconds;
        BaseTutorial last = null;
        while (Mgr.uiMgr.Get<TutorialPanel>() == panel && panel.m_go != null && Time.time < end)
        {
            BaseTutorial step = Field<BaseTutorial>(panel, "currentTutorial");
            // A new step is only recorded and stepped once; it is acted on from the next pass,
            // after its own setup has run.
            if (step != last)
            {
                steps.Add(step.GetType().Name);
                last = step;
                // A player reads each step a moment; the game's own short waits pass meanwhile.
                System.Threading.Thread.Sleep(60);
                EngineLoop.Step();
                // At the shop upgrade step the game locks the panel's other buttons after a real-time
                // wait; the player taps on only once that has run, however late it comes.
                ShopInfoPanel shop = Mgr.uiMgr.Get<ShopInfoPanel>();
                if (step is ClickTutorial && shop != null && Field<Transform>(step, "clickTarget") == shop.GetUpgradeBtnTransform())
                {
                    Assert.True(RunRealTime(() => !shop.m_panel.CloseBtn.interactable));
                }
                continue;
            }
            if (step is ShowInfoTutorial)
            {
                EventSystem.Tap(panel.m_panel.TapToContinueBtn.gameObject);
            }
            else if (step is ClickTutorial && !step.IsFinish())
            {
                Transform target = Field<Transform>(step, "clickTarget");
                // isUI picks the route: UI targets get an event-system tap, others a world tap at
                // the target's position.
                if (Field<bool>(step, "isUI")) EventSystem.Tap(target.gameObject);
                else Device.TapWorld(target.position);
            }
            EngineLoop.Step();
        }
        return steps;
    }

    [Fact]
    public void TheNewPlayerTutorialRunsToItsEndOnAFreshSave()
    {
        StartGame();
        TutorialPanel panel = Mgr.uiMgr.Get<TutorialPanel>();

        List<string> steps = Follow(panel, 300);

        // On failure the message lists the steps met and the panel's index, showing where the
        // tutorial stalled.
        Assert.True(Mgr.uiMgr.Get<TutorialPanel>() == null, string.Join(",", steps) + " at " + Field<int>(panel, "index"));
        Assert.Contains("ClickTutorial", steps);
        Assert.Contains("CamFollowTutorial", steps);
        Assert.True(SaveStatic.GetShopLv(0) >= 5);
        Assert.Equal(1, SaveStatic.GetPersonLv());
        Assert.True(Object.FindObjectOfType<TownCom>().autoRun);
        Assert.NotNull(Mgr.uiMgr.Get<TopBarPanel>());
    }

    [Fact]
    public void SkipEndsTheNewPlayerTutorialAndGivesTheTownBack()
    {
        StartGame();
        TutorialPanel panel = Mgr.uiMgr.Get<TutorialPanel>();
        // Skip must take the tap after a second of play; afterwards the panel is gone and people
        // arrive within ten seconds.
        EngineLoop.Run(1f);

        Assert.True(EventSystem.Tap(panel.m_panel.SkipBtn.gameObject));
        EngineLoop.Step();

        Assert.Null(Mgr.uiMgr.Get<TutorialPanel>());
        Assert.True(Object.FindObjectOfType<TownCom>().autoRun);
        EngineLoop.Run(10f);
        Assert.True(Object.FindObjectOfType<TownCom>().GetActivePersonNum() > 0);
    }

    [Fact]
    public void TheNewPlayerTutorialFollowsThePersonItBringsIntoAnEmptyTown()
    {
        StartReturningPlayer();
        // Every person is sent to the dead position and autoRun is off, so the town stays empty
        // and the tutorial must bring its own person.
        foreach (BasePersonCom p in Object.FindObjectsOfType<BasePersonCom>())
        {
            EvtDispatcher.Trigger(Events.OnPersonArriveDeadPos, p);
        }
        Object.FindObjectOfType<TownCom>().autoRun = false;

        TutorialMgr.AddNewTutorial();

        Assert.Contains("ClickTutorial", Follow(Mgr.uiMgr.Get<TutorialPanel>(), 5));
    }

    [Fact]
    public void ATutorialHoldsItsStepWhilePausedAndFinishesOnce()
    {
        StartReturningPlayer();
        // While paused the continue tap is ignored and "a" stays; after Start and a step the same
        // tap moves to "b", and the finish callback has run once.
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        int finished = 0;
        panel.ShowTutorial(new List<BaseTutorial> { new ShowInfoTutorial("a", panel), new ShowInfoTutorial("b", panel) }, () => finished++);
        panel.Start();

        panel.Pause();
        Tap(panel.m_panel.TapToContinueBtn);
        Assert.Equal("a", panel.m_panel.InfoTxt.text);
        panel.Start();
        EngineLoop.Step();
        Tap(panel.m_panel.TapToContinueBtn);
        EngineLoop.Run(0.5f);

        Assert.Equal("b", panel.m_panel.InfoTxt.text);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void TheStockSignUpShipAndTownTutorialsRunAtTheirTriggers()
    {
        StartReturningPlayer();
        BasePersonCom person = Object.FindObjectOfType<BasePersonCom>();
        // The no-goods departure starts the stock tutorial; unlocking shop 1 later starts the
        // sign-up one, which leaves SignupPanel open and is closed before the ship tutorial's
        // single camera-follow step.
        EvtDispatcher.Trigger(Events.OnLeaveBecauseNoGoods, person);
        Assert.Contains("ShowInfoTutorial", Follow(Mgr.uiMgr.Get<TutorialPanel>(), 30));
        Assert.True(SaveStatic.HasShowStockNotEnoughTutorial());

        SaveStatic.UnlockShop(1);
        Assert.True(EngineLoop.RunUntil(() => Mgr.uiMgr.Get<TutorialPanel>() != null, 120));
        Assert.Contains("ClickTutorial", Follow(Mgr.uiMgr.Get<TutorialPanel>(), 60));
        Assert.NotNull(Mgr.uiMgr.Get<SignupPanel>());
        Mgr.uiMgr.Close<SignupPanel>();

        TutorialMgr.AddShipTutorial();
        Assert.Equal(new[] { "CamFollowTutorial" }, Follow(Mgr.uiMgr.Get<TutorialPanel>(), 10));

        SaveStatic.SetCoin(SaveStatic.GetTownById(1).GetUnlockCost());
        EngineLoop.Run(1f);
        Assert.Contains("ClickTutorial", Follow(Mgr.uiMgr.Get<TutorialPanel>(), 30));
        Assert.NotNull(Mgr.uiMgr.Get<TownUnlockPanel>());
        Assert.True(SaveStatic.HasShowUnlockTownTutorial());

        // Enough coins already when the game starts: the tutorial runs from GamePanel's creation.
        SaveStatic.SetShowUnlockTownTutorial(false);
        // The cleared flag is saved while coins still equal the unlock cost, so the new game runs
        // the tutorial at once.
        Mgr.saveMgr.AutoSave();
        Restart();
        StartGame();
        Assert.Contains("ClickTutorial", Follow(Mgr.uiMgr.Get<TutorialPanel>(), 30));
        Assert.NotNull(Mgr.uiMgr.Get<TownUnlockPanel>());
    }
}
