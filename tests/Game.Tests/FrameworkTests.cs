/*
 * Checks the framework core through the game's own classes. It covers event delivery when a
 * listener removes itself mid-dispatch, per-frame updates and timed callbacks driven by
 * EngineLoop, and the UI manager's one-panel-per-type rule with its close and clear paths. It also
 * covers saved progress across a Restart and the localization manager's language fallback. Every
 * test but the first boots the managers, and GameTest gives each test its own save folder and an
 * empty engine.
 */
using System.Collections.Generic;
using CFramework;
using UnityEngine;
using Xunit;

// The framework core (issue 3) through the first-commit classes that use it.
public class FrameworkTests : GameTest
{
    [Fact]
    public void EvtDispatcherDeliversToListenersThatRemoveThemselves()
    {
        var calls = new List<string>();
        EvtDispatcher.EvtCallback first = null;
        // Assigned after the null declaration so that the lambda can name itself when it removes
        // itself.
        first = args => { calls.Add("first"); EvtDispatcher.RemoveListener(Events.OnCoinChange, first); };
        EvtDispatcher.AddListener(Events.OnCoinChange, first);
        EvtDispatcher.AddListener(Events.OnCoinChange, args => calls.Add("second " + args[0]));

        EvtDispatcher.Trigger(Events.OnCoinChange, 1);
        EvtDispatcher.Trigger(Events.OnCoinChange, 2);
        EvtDispatcher.RemoveListener(Events.OnDiamondChange, first);

        // Trigger 1 runs first, which removes itself, yet second still gets 1 in the same
        // dispatch; trigger 2 reaches only second.
        Assert.Equal(new[] { "first", "second 1", "second 2" }, calls);
    }

    [Fact]
    public void SupportBehaviorRunsUpdatesAndDelayedCallbacksOnTheFrameLoop()
    {
        BootManagers();
        int ticks = 0;
        System.Action tick = null;
        tick = () => { if (++ticks == 3) SupportBehavior.inst.m_onUpdate.Remove(tick); };
        SupportBehavior.inst.m_onUpdate.Add(tick);
        bool fired = false;
        SupportBehavior.inst.AddCbAfter(1f, () => fired = true);

        EngineLoop.Run(0.5f);
        Assert.False(fired);
        // 0.5 s is short of the 1 s delay, and 1.1 s in all passes it; ticks stays at 3 because
        // tick left m_onUpdate on its third call.
        EngineLoop.Run(0.6f);

        Assert.True(fired);
        Assert.Equal(3, ticks);
    }

    [Fact]
    public void UIManagerOpensOnePanelPerTypeAndClearAllKeepsSystemPanels()
    {
        BootManagers();
        TipPanel tip = Mgr.uiMgr.Add<TipPanel>(true);
        Assert.Same(tip, Mgr.uiMgr.Add<TipPanel>(true));
        Assert.Same(tip, Mgr.uiMgr.Get<TipPanel>());

        Mgr.uiMgr.Close<TipPanel>();
        EngineLoop.Step();
        Assert.Null(Mgr.uiMgr.Get<TipPanel>());
        // Uses == because a destroyed engine object compares equal to null while the reference is
        // still held.
        Assert.True(tip.m_go == null);
        Mgr.uiMgr.Close<TipPanel>();

        Mgr.uiMgr.Add<LoadingPanel>(false);
        Mgr.uiMgr.Add<QuitPanel>(true);
        Mgr.uiMgr.ClearAll();
        Assert.NotNull(Mgr.uiMgr.Get<LoadingPanel>());
        Assert.Null(Mgr.uiMgr.Get<QuitPanel>());
        Mgr.uiMgr.Close<LoadingPanel>();
        Assert.NotNull(Mgr.uiMgr.Get<LoadingPanel>());
        Mgr.uiMgr.Close<LoadingPanel>(false, true);
        Assert.Null(Mgr.uiMgr.Get<LoadingPanel>());
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        BootManagers();
        SaveStatic.SetCoin(4321);
        SaveStatic.SetShopStock(0, 7);
        // This second of frames is all the time the values are given to reach the save before
        // Restart drops every object.
        EngineLoop.Run(1f);

        Restart();
        BootManagers();

        Assert.Equal(4321, (int)SaveStatic.GetCoin());
        Assert.Equal(7, SaveStatic.GetShopStock(0));
    }

    [Fact]
    public void LocalizationReadsTheLanguageFileAndFallsBackToEnglish()
    {
        Application.systemLanguage = SystemLanguage.Chinese;
        BootManagers();

        Assert.Equal(SystemLanguage.English, Mgr.localizationMgr.GetFinalLang(SystemLanguage.Chinese));
        Assert.False(string.IsNullOrEmpty(Mgr.localizationMgr.GetStr("Bakery")));
        Assert.Throws<KeyNotFoundException>(() => Mgr.localizationMgr.GetStr("NoSuchKey"));
    }
}
