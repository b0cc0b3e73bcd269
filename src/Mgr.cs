/*
 * Starts the game's managers one after another on a coroutine and publishes each in a static
 * field, so other code reaches them through Mgr. Those passed to WaitInit are awaited before the
 * next is built; the others are set up in passing, and the callback runs only at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CFramework;

/// <summary>
/// Holds every manager. Init builds them in order, calling Init on each and waiting until it
/// IsInited or CanSkip before the next, then calls the callback.
/// </summary>
public class Mgr {
    private static Mgr m_inst;
    public static Mgr inst {
        get {
            if (m_inst == null) {
                m_inst = new Mgr();
            }
            return m_inst;
        }
    }

    public static UIManager uiMgr;
    public static GameSaveManager saveMgr;
    public static StaticProtoDataManager protoMgr;
    public static LocalizationManager localizationMgr;
    public static NotificationManager notificationMgr;
    public static CFramework.SceneManager sceneMgr;
    public static CacheManager cacheMgr;
    public static AssetManager assetMgr;
    public static AudioManager audioMgr;
    public static EffectManager effectMgr;
    public static AnalyticsManager analyMgr;
    public static ADManager adMgr;

    /// <summary>
    /// Returns at once; the managers are filled in while the coroutine runs, so code that needs
    /// them should wait for cb.
    /// </summary>
    public void Init(Action cb) {
        // The coroutine needs a MonoBehaviour host, made here and kept across scene loads when
        // none exists yet.
        if (SupportBehavior.inst == null) {
            GameObject go = new GameObject("SupportBehavior");
            go.AddComponent<SupportBehavior>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
        SupportBehavior.inst.StartCoroutine(RunInit(cb));
    }

    private IEnumerator RunInit(Action cb) {
        assetMgr = new AssetManager();
        cacheMgr = new CacheManager();
        protoMgr = new StaticProtoDataManager();
        yield return WaitInit(protoMgr);
        // Assigned before Init, and built in the same frame, so that auto-save never writes empty saves.
        saveMgr = new GameSaveManager(assetMgr, new SaveFactory());
        yield return WaitInit(saveMgr);
        localizationMgr = new LocalizationManager(assetMgr, eUIType.UGUI);
        yield return WaitInit(localizationMgr);
        // audioMgr, adMgr and uiMgr get Init without WaitInit, so the sequence does not wait for
        // them, and effectMgr is only constructed.
        audioMgr = new AudioManager();
        audioMgr.Init();
        analyMgr = new AnalyticsManager();
        yield return WaitInit(analyMgr);
        notificationMgr = new NotificationManager();
        yield return WaitInit(notificationMgr);
        adMgr = new ADManager();
        adMgr.Init();
        uiMgr = new UIManager();
        uiMgr.Init();
        effectMgr = new EffectManager();
        sceneMgr = new CFramework.SceneManager(cacheMgr);
        yield return WaitInit(sceneMgr);
        if (cb != null) {
            cb();
        }
    }

    private IEnumerator WaitInit(IMgr mgr) {
        mgr.Init();
        // Polls once per fixed update; a manager that never reports IsInited or CanSkip stops the
        // sequence here, and cb never runs.
        while (!mgr.IsInited() && !mgr.CanSkip()) {
            yield return new WaitForFixedUpdate();
        }
    }
}
