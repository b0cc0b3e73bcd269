/*
 * Game scene controller. Init checks old saves, clears notifications, adds the top bar and game
 * panels, then finds and initializes TownCom. Update waits until the town reports isInited, then
 * enters S1_GameSceneStartState once. On pause or quit, it schedules two local notifications, and
 * on resume it clears them; hasNotification prevents scheduling the same pair twice. OnDestroy
 * disposes the two handlers that the start state creates.
 */
using UnityEngine;
using System;
using CFramework;

public class S1_GameScene : BaseFSMCom {

    public GameCoinHandler coinHandler;
    public RewardVideoEventHandler rewardVideoHandler;
    public GamePanel pnl;
    public TownCom town;

    private bool inited;
    private bool hasNotification; // 是否有通知

    public void Init() {
        CheckOldUsersSave();
        InitData();
        InitPnl();
        town = FindObjectOfType<TownCom>();
        town.Init();
    }

    private void CheckOldUsersSave() {
        int openShopNum = SaveStatic.GetOpenShopNum();
        // When the current town has fewer unlocked shops than the saved open-shop count, the
        // current town becomes id 3 without raising the change event.
        if (SaveStatic.GetCurrentTownModel().GetUnlockShops().Length < openShopNum) {
            SaveStatic.SetCurrentTownIdAndUnlockWithoutEvent(3);
        }
    }

    public void StartGame() {
        ChangeState(new S1_GameSceneStartState(this));
    }

    private void InitData() {
        CleanNotification();
    }

    private void InitPnl() {
        Mgr.uiMgr.Add<TopBarPanel>(false);
        pnl = Mgr.uiMgr.Add<GamePanel>(false);
    }

    protected override void Update() {
        // The inited flag makes StartGame run only once, on the first frame after the town
        // finishes initializing.
        if (town != null && town.isInited && !inited) {
            StartGame();
            inited = true;
        }
        base.Update();
    }

    private void OnApplicationPause(bool paused) {
        HandleNotification(paused);
    }

    /// <summary>
    /// 处理推送
    /// </summary>
    /// <param name="paused"></param>
    private void HandleNotification(bool paused) {
        if (paused) {
            // Both managers must be ready because RecordNotification needs localized strings and
            // saved data.
            if (Mgr.localizationMgr.IsInited() && Mgr.protoMgr.IsInited()) {
                if (!hasNotification) {
                    RecordNotification();
                }
            }
        } else {
            CleanNotification();
        }
    }

    /// <summary>
    /// 清理推送
    /// </summary>
    private void CleanNotification() {
        Mgr.notificationMgr.CleanMessage();
        hasNotification = false;
    }

    /// <summary>
    /// 记录推送
    /// </summary>
    private void RecordNotification() {
        hasNotification = true;
        int offlineSec = SaveStatic.GetLimitedOfflineSec();
        // Integer division drops partial hours; e.g. 9000 seconds gives 2.
        int hour = offlineSec / (60 * 60);
        // 几小时奖励
        string title = Mgr.localizationMgr.GetStr("NotificationOfflineRewardTitle");
        string msg = String.Format(Mgr.localizationMgr.GetStr("NotificationOfflineRewardMsg"), hour.ToString());
        Mgr.notificationMgr.CreateMessage(title, msg, offlineSec);
        // 一天没玩
        int dayOffSec = 60 * 60 * 24;
        string title2 = Mgr.localizationMgr.GetStr("NotificationDayOffTitle");
        string msg2 = String.Format(Mgr.localizationMgr.GetStr("NotificationDayOffMsg"), hour.ToString());
        Mgr.notificationMgr.CreateMessage(title2, msg2, dayOffSec);
    }

    private void OnApplicationQuit() {
        // Quitting follows the same guard as pausing, so a pause followed by quit schedules only
        // one pair.
        if (Mgr.localizationMgr.IsInited() && Mgr.protoMgr.IsInited()) {
            if (!hasNotification) {
                RecordNotification();
            }
        }
    }

    public void OnDestroy() {
        coinHandler?.Dispose();
        coinHandler = null;
        rewardVideoHandler?.Dispose();
        rewardVideoHandler = null;
    }

}
