using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh save folder and an empty engine; Restart keeps the save.
/// </summary>
public abstract class GameTest
{
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "idle-town-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveDir);
        Debug.echo = false;
        Application.systemLanguage = SystemLanguage.English;
        Restart();
    }

    /// <summary>
    /// The app is killed: every object and listener is gone, the saves stay.
    /// </summary>
    protected static void Restart()
    {
        EngineLoop.Reset();
        EvtDispatcher.Clear();
    }

    /// <summary>
    /// A finger on a UI widget, then one frame.
    /// </summary>
    protected static void Tap(Component c)
    {
        Assert.True(UnityEngine.EventSystems.EventSystem.Tap(c.gameObject), "could not press " + c.name);
        EngineLoop.Step();
    }

    /// <summary>
    /// Mgr.inst.Init up to its callback, as S0_InitScene runs it.
    /// </summary>
    protected static void BootManagers()
    {
        bool done = false;
        Mgr.inst.Init(() => done = true);
        Assert.True(EngineLoop.RunUntil(() => done, 10), "managers did not start");
    }

    /// <summary>
    /// The start example's path: scenes registered, S0_InitScene, until the game state runs.
    /// </summary>
    protected static S1_GameScene StartGame()
    {
        HostScenes.Start();
        Assert.True(EngineLoop.RunUntil(() => Mgr.uiMgr != null && Mgr.uiMgr.Get<GamePanel>() != null
            && UnityEngine.Object.FindObjectOfType<S1_GameScene>()?.GetCurrentState() is S1_GameSceneStartState, 30), "game did not start");
        return UnityEngine.Object.FindObjectOfType<S1_GameScene>();
    }

    /// <summary>
    /// Steps frames until the condition holds; for waits the game counts in real time (awaits).
    /// </summary>
    protected static bool RunRealTime(Func<bool> done, float maxSeconds = 5f)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done())
        {
            if (watch.Elapsed.TotalSeconds > maxSeconds)
            {
                return false;
            }
            EngineLoop.Step();
            System.Threading.Thread.Sleep(5);
        }
        return true;
    }

    /// <summary>
    /// A player who has seen the new-player tutorial starts the game.
    /// </summary>
    protected static S1_GameScene StartReturningPlayer()
    {
        BootManagers();
        SaveStatic.SetShowNewTutorial(true);
        Mgr.saveMgr.AutoSave();
        Restart();
        return StartGame();
    }
}
