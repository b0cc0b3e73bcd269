/*
 * Switches to the game scene behind a loading panel. The scenes to load are the current town's
 * prefab scene and "S1_GameScene". Once loading completes, CheckGameSceneProgress is added to
 * SupportBehavior's update list. On a later pass, when the panel shows at least 0.95, it closes
 * the panel, calls Init on the S1_GameScene found in the scene and removes itself.
 */
using System;
using CFramework;
using UnityEngine;
using System.Collections.Generic;

public class SceneStatic
{
    static public void ChangeGameScene()
    {
        string curSceneName = GetCurrentSceneName();
        SceneData data = new SceneData();
        data.sceneNames = new List<string>() { curSceneName, "S1_GameScene" };
        var pnl = Mgr.uiMgr.Add<LoadingPanel>(false);
        // The progress callback forwards each value to the panel. The completion callback forces
        // the panel to 1 before adding the check, and skips adding it when SupportBehavior.inst is
        // null.
        Mgr.sceneMgr.ChangeScene(data, p => { pnl.SetLoadingProgress(p);}, () => { pnl.SetLoadingProgress(1); if(SupportBehavior.inst != null) { SupportBehavior.inst.m_onUpdate.Add(CheckGameSceneProgress); } },5);
    }

    static void CheckGameSceneProgress()
    {
        LoadingPanel pnl = Mgr.uiMgr.Get<LoadingPanel>();

        // If the panel is already gone, the check removes itself without calling Init, so Init
        // runs at most once per completed change.
        if(pnl != null)
        {
            if (pnl.GetProgress() >= 0.95f)
            {
                Mgr.uiMgr.Close<LoadingPanel>(false,true);

                S1_GameScene gameScene = UnityEngine.Object.FindObjectOfType<S1_GameScene>();
                
                if(gameScene != null)
                {
                    gameScene.Init();
                }

                if (SupportBehavior.inst != null)
                {
                    SupportBehavior.inst.m_onUpdate.Remove(CheckGameSceneProgress);
                }

            }
        }
        else
        {
            if(SupportBehavior.inst != null)
            {
                SupportBehavior.inst.m_onUpdate.Remove(CheckGameSceneProgress);
            }
        }
    }


    static string GetCurrentSceneName()
    {
        // The town row's PrefabName serves as the current scene name; DicStatic throws if the
        // current town id has no row.
        return DicStatic.GetTownDataById(SaveStatic.GetCurrentTownId()).PrefabName;
    }
}
