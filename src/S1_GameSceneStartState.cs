/*
 * First state of the game scene. Enter creates the coin and reward-video handlers on the scene,
 * subscribes to eight game events, shows the first-run tutorial, configures the camera and starts
 * the quest handler. Execute updates the reward handler and handles the Escape key. The event
 * handlers open shop panels, spawn people and run timed quick-produce and quick-sell boosts
 * through the GameStatic flags. On a town change, they play a transition and reload the scene 1.9
 * s later. Exit removes the same eight listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class S1_GameSceneStartState : BaseState {
    private S1_GameScene scene;
    private TownCom town;
    private float secToClose;
    private int quickProduceNum;
    private int quickSellNum;

    public S1_GameSceneStartState(S1_GameScene s) {
        scene = s;
    }

    public override void Enter() {
        // InitData runs first so town and the handlers exist before any subscribed event reaches
        // OnMorePerson or the reward handler.
        InitData();
        InitEvents();
        InitTutorial();
        InitCamera();
        InitGiftPack();
        InitQuest();
    }

    private void InitTutorial() {
        // The flag is saved at once, so this tutorial is added at most once; it is skipped while a
        // TutorialPanel is already open.
        if (!SaveStatic.HasShowNewTutorial()) {
            if (Mgr.uiMgr.Get<TutorialPanel>() == null) {
                TutorialMgr.AddNewTutorial();
                SaveStatic.SetShowNewTutorial(true);
            }
        }
    }

    private void InitCamera() {
        SettingInfo settingInfo = Mgr.saveMgr.Load<SettingInfo>();
        ScreenControlCom screen = GameObject.FindObjectOfType<ScreenControlCom>();
        if (screen != null) {
            int xmin = SaveStatic.GetCurrentTownXmin();
            int xmax = SaveStatic.GetCurrentTownXmax();
            int zmin = SaveStatic.GetCurrentTownZmin();
            int zmax = SaveStatic.GetCurrentTownZmax();
            // The perspective setting being false selects the orthographic camera.
            screen.isOrthographic = !settingInfo.perspective;
            // Moves to a fixed start position, then limits panning to the current town's saved
            // bounds.
            screen.MoveCamToPos(new Vector3(-90, 0, -30), true);
            screen.SetCameraClamp(xmin, xmax, zmin, zmax);
        }
    }

    private void InitGiftPack() {
    }

    private void InitQuest() {
        QuestHandler.Init();
    }

    private void InitData() {
        Application.targetFrameRate = 120;
        town = GameObject.FindObjectOfType<TownCom>();
        scene.coinHandler = new GameCoinHandler();
        // Depends on scene.pnl, which S1_GameScene.InitPnl assigns before this state starts.
        scene.rewardVideoHandler = new RewardVideoEventHandler(scene.pnl);
    }

    private void InitEvents() {
        EvtDispatcher.AddListener(Events.OnSignupReady, OnSignupReady);
        EvtDispatcher.AddListener(Events.OnClickShop, OnClickShop);
        EvtDispatcher.AddListener(Events.OnQuickProduce, OnQuickProduce);
        EvtDispatcher.AddListener(Events.OnQuickSell, OnQuickSell);
        EvtDispatcher.AddListener(Events.OnMorePerson, OnMorePerson);
        EvtDispatcher.AddListener(Events.OnUnlockShop, OnUnlockShop);
        EvtDispatcher.AddListener(Events.OnCurrentTownIdChange, OnCurrentTownIdChange);
        EvtDispatcher.AddListener(Events.OnBuyGiftPack, OnBuyGiftPack);
    }

    private void OnSignupReady(object[] args) {
        ShowSignupReadyTutorial();
    }

    private void ShowSignupReadyTutorial() {
        if (!SaveStatic.HasShownSignupTutorial()) {
            // While other UI or a tutorial panel is open, it retries every second through
            // AddCbAfter until shown; without SupportBehavior, no retry is scheduled.
            if (!TutorialMgr.HasOtherUI() && Mgr.uiMgr.Get<TutorialPanel>() == null) {
                TutorialMgr.AddSignupTutorial();
                SaveStatic.SetHasShownSignupTutorial(true);
            } else if (SupportBehavior.inst != null) {
                SupportBehavior.inst.AddCbAfter(1.0f, ShowSignupReadyTutorial, false);
            }
        }
    }

    private void OnClickShop(object[] args) {
        // args[0] must be a boxed int, or the cast throws.
        int shopId = (int)args[0];
        ShopModel sm = SaveStatic.GetShopModelById(shopId);
        ShopInfoPanel pnl = Mgr.uiMgr.Add<ShopInfoPanel>(true);
        pnl.InitData(sm);
    }

    private void OnQuickProduce(object[] args) {
        float sec = (float)args[0];
        GameStatic.quickProduce = true;
        quickProduceNum++;
        if (SupportBehavior.inst != null) {
            // A boost granted while another runs keeps the flag on until its own time is up.
            SupportBehavior.inst.AddCbAfter(sec, () => {
                // E.g. 60 s boosts granted at t=0 and t=30 raise the count to 2; at t=60 it falls
                // to 1, leaving the flag on, and at t=90 it reaches 0 and turns the flag off.
                if (--quickProduceNum == 0) {
                    GameStatic.quickProduce = false;
                }
            }, false);
        }
    }

    private void OnQuickSell(object[] args) {
        float sec = (float)args[0];
        GameStatic.quickSell = true;
        // Uses the same counting scheme as quick produce, so overlapping sell boosts turn the flag
        // off only when the last one ends.
        quickSellNum++;
        if (SupportBehavior.inst != null) {
            SupportBehavior.inst.AddCbAfter(sec, () => {
                if (--quickSellNum == 0) {
                    GameStatic.quickSell = false;
                }
            }, false);
        }
    }

    private void OnMorePerson(object[] args) {
        int num = (int)args[0];
        town.CreateMorePerson(num);
    }

    private void OnUnlockShop(object[] args) {
    }

    private void CheckSignupTutorial() {
        if (SaveStatic.CanShowSignup()) {
            scene.town.signupGo.SetActive(true);
        }
    }

    private void OnCurrentTownIdChange(object[] args) {
        TownModel nextTown = SaveStatic.GetTownById((int)args[0]);
        CloudPanel pnl = Mgr.uiMgr.Add<CloudPanel>(false);
        // The multiplier is computed now, before the delayed reload resets state.
        float profitMulti = GetNextTownMulti();
        pnl.PlaySceneChangeAnim(nextTown.GetName(), profitMulti.ToString("0"));
        if (SupportBehavior.inst != null) {
            // The 1.9 s delay lets the cloud animation play before UI is cleared, coins and
            // GameStatic are reset, this state is stopped and the scene reloads.
            SupportBehavior.inst.AddCbAfter(1.9f, () => {
                Mgr.uiMgr.ClearAll();
                SaveStatic.ResetPlayerCoin();
                GameStatic.ResetState();
                scene.StopCurrentState();
                SceneStatic.ChangeGameScene();
            }, false);
        }
    }

    private void OnBuyGiftPack(object[] args) {
    }

    /// <summary>
    /// Returns the current town's profit multiplier divided by the previous town's, in list order;
    /// e.g. multipliers 1, 3, 9 with the third town current give 9/3 = 3, and the first town gives
    /// 1.
    /// </summary>
    private float GetNextTownMulti() {
        int currId = SaveStatic.GetCurrentTownId();
        List<TownModel> models = new List<TownModel>();
        models.AddRange(SaveStatic.GetAllTownModels());
        float lastM = 1;
        float currM = 1;
        for (int i = 0; i < models.Count; i ++) {
            if (i != 0) {
                lastM = models[i - 1].GetProfitMulti();
                if (models[i].GetId() == currId) {
                    currM = models[i].GetProfitMulti() / lastM;
                }
            }
        }
        return currM;
    }

    public override void Execute() {
        if (scene.rewardVideoHandler != null) {
            scene.rewardVideoHandler.OnUpdate();
        }
        CheckQuitBtn();
    }

    private void CheckQuitBtn() {
        if(secToClose > 0) {
            secToClose -= Time.deltaTime;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            // If other UI is open, Escape closes the panels below instead of opening the quit
            // panel.
            if (TutorialMgr.HasOtherUI()) {
                CloseUI();
                return;
            }

            Mgr.uiMgr.Add<QuitPanel>(true);
        }
    }

    private void CloseUI() {
        // Each listed panel type is closed whether or not it is open.
        Mgr.uiMgr.Close<DoubleRewardPanel>(true, false);
        Mgr.uiMgr.Close<ConfigPanel>(true, false);
        Mgr.uiMgr.Close<DiamondUpgradePanel>(true, false);
        Mgr.uiMgr.Close<OfflineRewardPanel>(true, false);
        Mgr.uiMgr.Close<RewardVideoGiftPanel>(true, false);
        Mgr.uiMgr.Close<ShopInfoPanel>(true, false);
        Mgr.uiMgr.Close<ShopUnlockPanel>(true, false);
        Mgr.uiMgr.Close<TownUnlockPanel>(true, false);
        Mgr.uiMgr.Close<TownInfoPanel>(true, false);
        Mgr.uiMgr.Close<SignupPanel>(true, false);
        Mgr.uiMgr.Close<QuestPanel>(true, false);
        Mgr.uiMgr.Close<SingleShopUnlockPanel>(true, false);
        Mgr.uiMgr.Close<RateusPanel>(true, false);
        Mgr.uiMgr.Close<QuitPanel>(true, false);
    }

    public override void Exit() {
        EvtDispatcher.RemoveListener(Events.OnSignupReady, OnSignupReady);
        EvtDispatcher.RemoveListener(Events.OnQuickProduce, OnQuickProduce);
        EvtDispatcher.RemoveListener(Events.OnQuickSell, OnQuickSell);
        EvtDispatcher.RemoveListener(Events.OnMorePerson, OnMorePerson);
        EvtDispatcher.RemoveListener(Events.OnUnlockShop, OnUnlockShop);
        EvtDispatcher.RemoveListener(Events.OnClickShop, OnClickShop);
        EvtDispatcher.RemoveListener(Events.OnCurrentTownIdChange, OnCurrentTownIdChange);
        EvtDispatcher.RemoveListener(Events.OnBuyGiftPack, OnBuyGiftPack);
    }

}
