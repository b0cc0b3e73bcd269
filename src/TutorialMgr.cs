/*
 * Builds and runs scripted tutorial sequences for a town shop scene. Each public Add...Tutorial
 * method closes a set of popups, adds a TutorialPanel, fills an ordered list of steps, hands the
 * list and a finish callback to the panel, then starts it. The steps are actions, info text,
 * camera moves and click prompts that wait for a game event. Private helpers lock or unlock the
 * scene: they move objects between the "Clickable" and "Default" layers, switch town auto-run, and
 * hide or restore UI. The finish callbacks undo those locks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own: every member is static and reaches scene objects through
/// FindObjectOfType lookups and panels through Mgr.uiMgr, so each call acts on whatever exists at
/// that moment.
/// </summary>
public class TutorialMgr {

    /// <summary>
    /// First-play walkthrough: lock the scene, show intro text, spawn one person, follow them to a
    /// sale, upgrade the bakery, then open the town hall and raise the person count. Steps run in
    /// list order. Targets passed as lambdas are looked up only when their step runs, so they can
    /// find objects created by earlier steps.
    /// </summary>
    public static void AddNewTutorial() {
        Mgr.analyMgr.TutorialStart();
        // Closing popups before the panel is added means the tutorial never starts on top of
        // another open panel.
        ClearUI();
        // This one panel instance is shared by every step and is later closed by the finish
        // callback.
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        List<BaseTutorial> tutorials = new List<BaseTutorial>();
        // Runs before any text so the camera, top bar and town auto-run are already locked while
        // the intro shows.
        tutorials.Add(new DoSomethingTutorial(DisableCreatePersonAtTown, 0, panel));     //城镇里所有人物都不动
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial1"), panel));
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial2"), panel));
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial3"), panel));

        // Spawns one person at the fixed gate position (-10, 0, -1) with the Normal origin.
        tutorials.Add(new DoSomethingTutorial(CreatePersonAtTownGate, 0, panel));     //在城镇门口生成人
        // The follow target is looked up when this step runs, so it is the person spawned at the
        // gate by the previous step.
        tutorials.Add(new CamFollowTutorial(() => UnityEngine.Object.FindObjectOfType<BasePersonCom>().transform, Events.None, panel, Camera.main, 1));//镜头追踪第一个人物
        // Only the TownHallCom object moves to the Default layer here; BaseShopCom objects keep
        // their layer, so the bakery stays clickable.
        tutorials.Add(new DoSomethingTutorial(DisableClickOtherShopExceptBakery, 0, panel));     //只能点甜品店

        // Zero speed holds the person in place while Tutorial17 and the ground-click prompt are
        // shown.
        tutorials.Add(new DoSomethingTutorial(() => {
            UnityEngine.Object.FindObjectOfType<BasePersonCom>().GetComponent<NavMeshAgent>().speed = 0;
        }, 0, panel));

        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial17"), panel));

        // The predicate accepts any event arguments, so the first OnClickGround ends the step. In
        // this file the bool is true exactly where the target is a UI button transform and false
        // for scene objects.
        tutorials.Add(new ClickTutorial(Events.OnClickGround, false, () => { return UnityEngine.Object.FindObjectOfType<BasePersonCom>().transform; }, panel,
             (args) => { return true; }));

        // Resumes the person after the ground click; both lines resolve the first BasePersonCom
        // found, which must still exist at this point.
        tutorials.Add(new DoSomethingTutorial(() => {
            UnityEngine.Object.FindObjectOfType<BasePersonCom>().GetComponent<NavMeshAgent>().speed = GameStatic.GetPersonWalkSpeed();
            UnityEngine.Object.FindObjectOfType<BasePersonCom>().Acc(3.5f);
        }, 0, panel));

        // Also looked up when the step runs; the step ends only when a sale raises OnFinishSell.
        tutorials.Add(new CamFollowTutorial(() => UnityEngine.Object.FindObjectOfType<BasePersonCom>().transform, Events.OnFinishSell, panel, Camera.main, 0.5f));//出售
        // Shown after the OnFinishSell camera step completes, i.e. after the first sale.
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial4"), panel));
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial5"), panel));

        // GameObject.Find returns null if the path is absent, and the .transform access then
        // throws, so the Bakery object must exist under Root/Logic when the step runs.
        tutorials.Add(new ClickTutorial(Events.OnClickShop, false, () => { return GameObject.Find("Root/Logic/Bakery").transform; }, panel, //点甜品商店建筑
             (args) => { return true; }));

        // The helper is async and returns at its await, so the buttons are disabled about 50 ms
        // after this step is dispatched, not during it.
        tutorials.Add(new DoSomethingTutorial(DisableOtherButtonsOnShopInfoPanel, 0, panel));
        // The step completes only once the third event argument, cast to int, is at least 5. For
        // example, an event carrying 3 keeps waiting and one carrying 5 completes. A non-int boxed
        // value makes the cast throw.
        tutorials.Add(new ClickTutorial(Events.OnShopLvChange, true, () => { return Mgr.uiMgr.Get<ShopInfoPanel>().GetUpgradeBtnTransform(); }, panel,//升级商店
             (args) => { return ((int)args[2] >= 5); }));

        // Removes the profit button once the upgrade target is reached, so the info text that
        // follows is read with no active buttons.
        tutorials.Add(new DoSomethingTutorial(DisableAllButtonsOnShopInfoPanel, 0, panel));
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial6"), panel));
        // The close button comes back only after Tutorial6 is shown, so closing is the one action
        // left for the next click step.
        tutorials.Add(new DoSomethingTutorial(EnableCloseButtonsOnShopInfoPanel, 0, panel));
        tutorials.Add(new ClickTutorial(Events.OnShopInfoPanelClose, true, () => { return Mgr.uiMgr.Get<ShopInfoPanel>().GetCloseBtnTransform(); }, panel, //点击关闭按钮
             (args) => { return true; }));
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial7"), panel));

        //镜头跳转动画
        tutorials.Add(new CamFollowTutorial(GameObject.Find("Root/Logic/TownHall").transform, Events.None, panel, Camera.main, 0.5f));
        // The camera step above took the TownHall transform when the list was built, not when it
        // runs. These two calls run in this order: the town hall becomes clickable again, then
        // every BaseShopCom drops to Default and gold deliverymen stop accepting clicks.
        tutorials.Add(new DoSomethingTutorial(EnableClickOtherShopExceptBakery, 0, panel));
        tutorials.Add(new DoSomethingTutorial(DisableClickOtherShopExceptTownHall, 0, panel));     //只能点小镇建设商店

        tutorials.Add(new ClickTutorial(Events.OnClickTownHall, false, () => { return GameObject.Find("Root/Logic/TownHall").transform; }, panel, //点小镇建设商店建筑
             (args) => { return true; }));

        // Leaves only the person-upgrade button active on ShopUnlockPanel before the prompt points
        // at it.
        tutorials.Add(new DoSomethingTutorial(DisableOtherButtonExceptUpgradePerson, 0, panel));
        // Ends on the first OnTownPersonNumChange, whatever its arguments.
        tutorials.Add(new ClickTutorial(Events.OnTownPersonNumChange, true, () => { return Mgr.uiMgr.Get<ShopUnlockPanel>().GetTownUpgradePersonBtnTransform(); }, panel,//升级顾客
            (args) => { return true; }));

        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial8"), panel));

        tutorials.Add(new DoSomethingTutorial(EnableCloseButtonsOnShopUnlockPanel, 0, panel));
        tutorials.Add(new ClickTutorial(Events.OnShopUnlockPanelClose, true, () => { return Mgr.uiMgr.Get<ShopUnlockPanel>().GetCloseBtnTransform(); }, panel, //点击关闭按钮
           (args) => { return true; }));
        // Restores clicks on every BaseShopCom before the closing texts; gold deliverymen stay
        // disabled until the finish callback.
        tutorials.Add(new DoSomethingTutorial(EnableClickOtherShopExceptTownHall, 0, panel));

        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial9"), panel));
        tutorials.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial10"), panel));
        // Analytics finish is the last list step, so it fires only if every earlier step
        // completed.
        tutorials.Add(new DoSomethingTutorial(() => { Mgr.analyMgr.TutorialFinish(); }, 0, panel));

        // The list and callback are handed over before Start, which begins running the first step.
        panel.ShowTutorial(tutorials, OnFinishNewTutorial);
        panel.Start();
    }

    /// <summary>
    /// Besides locking the camera and hiding bars, it raises OnPersonArriveDeadPos once for each
    /// person currently in the scene; what that does is up to the event's listeners.
    /// </summary>
    private static void DisableCreatePersonAtTown() {
        UnityEngine.Object.FindObjectOfType<ScreenControlCom>().ControlCam(true);
        Mgr.uiMgr.Get<TopBarPanel>().Hide();
        Mgr.uiMgr.Get<GamePanel>().HideExceptScreenIcons();
        UnityEngine.Object.FindObjectOfType<TownCom>().autoRun = false;

        BasePersonCom[] allPerson = UnityEngine.Object.FindObjectsOfType<BasePersonCom>();
        for(int i = 0; i < allPerson.Length; i++) {
            EvtDispatcher.Trigger(Events.OnPersonArriveDeadPos, allPerson[i]);
        }
    }

    /// <summary>
    /// Same restore sequence as OnFinishNewTutorial except it skips ClearUI, so a panel opened
    /// during the town-unlock tutorial stays open when it ends.
    /// </summary>
    private static void OnFinishEndUnlockTownTutorial() {
        EnableGoldMan(true);
        EnableUIButtons();
        EnableClickOtherShopExceptTownHall();
        EnableClickOtherShopExceptBakery();
        EnableCreatePersonAtTown();
        var c = UnityEngine.Object.FindObjectOfType<ScreenControlCom>();
        c.ControlCam(false);
        c.Zoom(1);
        Mgr.uiMgr.Get<TopBarPanel>().Show();
        Mgr.uiMgr.Get<GamePanel>().ShowExceptScreenIcons();
        Mgr.uiMgr.Close<TutorialPanel>(false, false);
    }

    /// <summary>
    /// Undoes every lock the tutorials apply: gold men clickable, UI buttons, both shop layer
    /// groups, town auto-run, free camera at zoom 1, bars shown, then the tutorial panel closed
    /// last.
    /// </summary>
    private static void OnFinishNewTutorial() {
        ClearUI();
        EnableGoldMan(true);
        EnableUIButtons();
        EnableClickOtherShopExceptTownHall();
        EnableClickOtherShopExceptBakery();
        EnableCreatePersonAtTown();
        var c = UnityEngine.Object.FindObjectOfType<ScreenControlCom>();
        c.ControlCam(false);
        c.Zoom(1);
        Mgr.uiMgr.Get<TopBarPanel>().Show();
        Mgr.uiMgr.Get<GamePanel>().ShowExceptScreenIcons();
        Mgr.uiMgr.Close<TutorialPanel>(false, false);
    }

    private static void EnableCreatePersonAtTown() {
        UnityEngine.Object.FindObjectOfType<TownCom>().autoRun = true;
    }

    private static void CreatePersonAtTownGate() {
        // The position is the same gate spot used by the first-play walkthrough.
        UnityEngine.Object.FindObjectOfType<TownCom>().AddPerson(new Vector3(-10f, 0, -1f), ePersonComeFrom.Normal);
    }

    private static void DisableClickOtherShopExceptBakery() {
        // Despite its name, this changes only the TownHallCom object's layer.
        UnityEngine.Object.FindObjectOfType<TownHallCom>().gameObject.layer = LayerMask.NameToLayer("Default");
    }

    private static void EnableClickOtherShopExceptBakery() {
        UnityEngine.Object.FindObjectOfType<TownHallCom>().gameObject.layer = LayerMask.NameToLayer("Clickable");
    }

    private static void DisableClickOtherShopExceptTownHall() {
        // Every BaseShopCom goes to Default, and gold deliverymen are disabled too, so after this
        // the town hall is clickable only if it is not a BaseShopCom.
        BaseShopCom[] shops = UnityEngine.Object.FindObjectsOfType<BaseShopCom>();
        for(int i = 0; i < shops.Length; i++) {
            shops[i].gameObject.layer = LayerMask.NameToLayer("Default");
        }
        EnableGoldMan(false);
    }

    private static void EnableGoldMan(bool flag) {
        // Applies the flag to every GoldDeliverymanCom present now; deliverymen created later are
        // not affected.
        GoldDeliverymanCom[] golds = UnityEngine.Object.FindObjectsOfType<GoldDeliverymanCom>();
        foreach(var gold in golds) {
            gold.canClick = flag;
        }
    }

    private static void EnableClickOtherShopExceptTownHall() {
        BaseShopCom[] shops = UnityEngine.Object.FindObjectsOfType<BaseShopCom>();
        for(int i = 0; i < shops.Length; i++) {
            shops[i].gameObject.layer = LayerMask.NameToLayer("Clickable");
        }
    }

    private static void DisableAllButtonsOnShopInfoPanel() {
        Mgr.uiMgr.Get<ShopInfoPanel>().DisableProfitBtn();
    }

    /// <summary>
    /// async void: the caller resumes at the await and cannot observe completion or exceptions. The
    /// panel lookup happens after the delay, so ShopInfoPanel must exist by then.
    /// </summary>
    private static async void DisableOtherButtonsOnShopInfoPanel() {
        await Task.Delay(50);
        Mgr.uiMgr.Get<ShopInfoPanel>().DisableOtherButtonExceptUpgradeShopLv();
    }

    private static void EnableCloseButtonsOnShopInfoPanel() {
        Mgr.uiMgr.Get<ShopInfoPanel>().EnableCloseButtonsOnShopInfoPanel();
    }

    private static void DisableOtherButtonExceptUpgradePerson() {
        Mgr.uiMgr.Get<ShopUnlockPanel>().DisableOtherButtonExceptUpgradePerson();
    }

    private static void EnableCloseButtonsOnShopUnlockPanel() {
        Mgr.uiMgr.Get<ShopUnlockPanel>().EnableCloseButtonsOnShopUnlockPanel();
    }

    /// <summary>
    /// Shop-unlock flow: lock the camera, show text, move to the town hall, allow only it to be
    /// clicked, then wait until the unlock button is pressed. It finishes through
    /// OnFinishNewTutorial, which restores everything.
    /// </summary>
    public static void AddUnlockShopTutorial() {
        ClearUI();
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        List<BaseTutorial> tuts = new List<BaseTutorial>();
        tuts.Add(new DoSomethingTutorial(DisableCameraControl, 0, panel));
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial11"), panel));
        //镜头跳转动画
        tuts.Add(new CamFollowTutorial(GameObject.Find("Root/Logic/TownHall").transform, Events.None, panel, Camera.main, 0.5f));
        tuts.Add(new DoSomethingTutorial(DisableClickOtherShopExceptTownHall, 0, panel));     //只能点小镇建设商店
        tuts.Add(new ClickTutorial(Events.OnClickTownHall, false, () => { return GameObject.Find("Root/Logic/TownHall").transform; }, panel, //点小镇建设商店建筑
            (args) => { return true; }));
        tuts.Add(new DoSomethingTutorial(DisableUnlockPanelOtherBtns, 0, panel));
        tuts.Add(new ClickTutorial(Events.OnUnlockShop, true, () => { return Mgr.uiMgr.Get<ShopUnlockPanel>().GetUnlockShopBtnTransform(); }, panel,//点击解锁商店按钮
             (args) => { return true; }));
        panel.ShowTutorial(tuts, OnFinishNewTutorial);
        panel.Start();
    }

    /// <summary>
    /// Disables the close and person buttons so the unlock button is the only way forward from
    /// ShopUnlockPanel.
    /// </summary>
    private static void DisableUnlockPanelOtherBtns() {
        var p = Mgr.uiMgr.Get<ShopUnlockPanel>();
        p.DisableCloseBtn();
        p.DisablePersonBtn();
    }

    /// <summary>
    /// Same camera and bar locking as DisableCreatePersonAtTown, without touching town auto-run or
    /// existing people.
    /// </summary>
    private static void DisableCameraControl() {
        UnityEngine.Object.FindObjectOfType<ScreenControlCom>().ControlCam(true);
        Mgr.uiMgr.Get<TopBarPanel>().Hide();
        Mgr.uiMgr.Get<GamePanel>().HideExceptScreenIcons();
    }

    /// <summary>
    /// Town-unlock flow: disable other buttons, prompt the town-unlock button, then show a final
    /// text. It ends through OnFinishEndUnlockTownTutorial, which keeps the opened panel.
    /// </summary>
    public static void AddUnlockTownTutorial() {
        ClearUI();
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        List<BaseTutorial> tuts = new List<BaseTutorial>();
        tuts.Add(new DoSomethingTutorial(() => { DisableUIBtns(); }, 0, panel));     //只能点解锁城镇，且点完再点商店解锁按钮才会有效
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial12"), panel));

        tuts.Add(new ClickTutorial(Events.OnUnlockTownPanelOpen, true, () => { return Mgr.uiMgr.Get<GamePanel>().GetTownUnlockBtnTransform(); }, panel,//点击解锁新小镇按钮
              (args) => { return true; }));

        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial13"), panel));
        panel.ShowTutorial(tuts, OnFinishEndUnlockTownTutorial);
        panel.Start();
    }

    /// <summary>
    /// Reverses the two button disables in DisableUIBtns.
    /// </summary>
    private static void EnableUIButtons() {
        Mgr.uiMgr.Get<TopBarPanel>().EnableDiamondBtn();
        Mgr.uiMgr.Get<GamePanel>().EnableOtherBtnExceptTownUnlock();
    }

    /// <summary>
    /// Locks both shop layer groups and gold deliverymen, closes popups, and leaves only the
    /// town-unlock button usable on GamePanel.
    /// </summary>
    private static void DisableUIBtns() {
        DisableClickOtherShopExceptTownHall();
        DisableClickOtherShopExceptBakery();
        ClearUI();
        Mgr.uiMgr.Get<TopBarPanel>().DisableDiamondBtn();
        Mgr.uiMgr.Get<GamePanel>().DisableOtherBtnExceptTownUnlock();
    }

    //库存不足的教程
    public static void AddStockNotEnoughTutorial() {
        // ClearUI runs here and again as the first step, so popups opened between building the
        // list and running it are closed too.
        ClearUI();
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        List<BaseTutorial> tuts = new List<BaseTutorial>();
        tuts.Add(new DoSomethingTutorial(ClearUI, 0, panel));     //清楚其他面板
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial14"), panel));
        tuts.Add(new DoSomethingTutorial(ShowStockNotEnoughIcon, 0, panel));
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial15"), panel));
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial16"), panel));
        panel.ShowTutorial(tuts, OnFinishNewTutorial);
        panel.Start();
    }

    private static void ShowStockNotEnoughIcon() {
        // Get<TutorialPanel> here returns the panel added by AddStockNotEnoughTutorial, which is
        // still open while its steps run.
        Mgr.uiMgr.Get<TutorialPanel>().ShowStockNotEnoughIcon(true);
    }

    /// <summary>
    /// A single camera move to the ship way object named 6 before the standard restore.
    /// </summary>
    public static void AddShipTutorial() {
        ClearUI();
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        List<BaseTutorial> tuts = new List<BaseTutorial>();
        tuts.Add(new CamFollowTutorial(GameObject.Find("Root/ShipWays/6").transform, Events.None, panel, Camera.main, 0.5f));
        panel.ShowTutorial(tuts, OnFinishNewTutorial);
        panel.Start();
    }

    public static void AddSignupTutorial() {
        ClearUI();
        TutorialPanel panel = Mgr.uiMgr.Add<TutorialPanel>(false);
        List<BaseTutorial> tuts = new List<BaseTutorial>();
        tuts.Add(new CamFollowTutorial(GameObject.Find("Root/SignUp/ClickableSolider").transform, Events.None, panel, Camera.main, 0.5f));
        // The click target is the spawned Commander object under Models(Clone), looked up when
        // this step runs, after the camera has moved to the clickable soldier.
        tuts.Add(new ClickTutorial(Events.OnClickSignup, false, () => { return GameObject.Find("Root/SignUp/Models(Clone)/Commander").transform; }, panel,
             (args) => { return true; }));
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial18"), panel));
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial19"), panel));
        tuts.Add(new ShowInfoTutorial(Mgr.localizationMgr.GetStr("Tutorial20"), panel));
        panel.ShowTutorial(tuts, OnFinishNewTutorial);
        panel.Start();
    }

    /// <summary>
    /// Closes eleven popup types; SignupPanel, SingleShopUnlockPanel and QuitPanel, which
    /// HasOtherUI also checks, are left open.
    /// </summary>
    private static void ClearUI() {
        Mgr.uiMgr.Close<ConfigPanel>(false, false);
        Mgr.uiMgr.Close<DiamondUpgradePanel>(false, false);
        Mgr.uiMgr.Close<DoubleRewardPanel>(false, false);
        Mgr.uiMgr.Close<OfflineRewardPanel>(false, false);
        Mgr.uiMgr.Close<RateusPanel>(false, false);
        Mgr.uiMgr.Close<RewardVideoGiftPanel>(false, false);
        Mgr.uiMgr.Close<ShopInfoPanel>(false, false);
        Mgr.uiMgr.Close<ShopUnlockPanel>(false, false);
        Mgr.uiMgr.Close<TownInfoPanel>(false, false);
        Mgr.uiMgr.Close<TownUnlockPanel>(false, false);
        Mgr.uiMgr.Close<QuestPanel>(false, false);
    }

    /// <summary>
    /// True when any of fourteen popup types is currently returned by Mgr.uiMgr.Get; TutorialPanel
    /// is not among them, so an open tutorial alone gives false.
    /// </summary>
    public static bool HasOtherUI() {
        return Mgr.uiMgr.Get<DoubleRewardPanel>() != null || Mgr.uiMgr.Get<ConfigPanel>() != null ||
             Mgr.uiMgr.Get<DiamondUpgradePanel>() != null || Mgr.uiMgr.Get<OfflineRewardPanel>() != null
            || Mgr.uiMgr.Get<RewardVideoGiftPanel>() != null || Mgr.uiMgr.Get<ShopInfoPanel>() != null
            || Mgr.uiMgr.Get<ShopUnlockPanel>() != null || Mgr.uiMgr.Get<TownUnlockPanel>() != null
            || Mgr.uiMgr.Get<TownInfoPanel>() != null || Mgr.uiMgr.Get<SignupPanel>() != null
            || Mgr.uiMgr.Get<QuestPanel>() != null || Mgr.uiMgr.Get<SingleShopUnlockPanel>() != null
            || Mgr.uiMgr.Get<RateusPanel>() != null || Mgr.uiMgr.Get<QuitPanel>() != null;
    }
}
