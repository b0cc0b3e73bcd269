/*
 * Looks up the widgets of a shop-unlock panel by fixed child paths in Awake. These cover the top
 * bar, a scrollable list holding one template unlock row, and an info area with a customer count,
 * an unlocked-building count, and an upgrade button with its price, progress bar and level text.
 * Other scripts read these public fields once Awake has run, and the lookups replace any Inspector
 * values. Renaming or moving any child in the hierarchy breaks its lookup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopUnlockPanelCom : MonoBehaviour
{
    public Text PersonPerMinTxt, BuildingsUnlockTxt;
    public UGUIProgressBarCom PersonNumProgressBar;
    public UIMultiClickButton UpgradePersonBtn;
    public Text UpgradePersonPriceTxt;

    public Image BGImg;
    public ScrollRect DrawRootSRct;
    public Button CloseBtn;
    public Text TitleTxt;
    public Image ViewRootImg;
    public Text XIconTxt;
    public LayoutGroup GridLygp;
    public Image IconImg;
    public Text ProfitNotificationTxt;
    public Button BuyBtn;
    public Image HasBuyImg;
    public Text BuyTxt;
    public Text PriceTxt;
    public ShopUnlockItemCom shopUnlockItemPrefab;

    public Text LvTxt;

    /// <summary>
    /// A missing path makes Find return null, and the chained GetComponent then throws a
    /// NullReferenceException, which halts the rest of the assignments.
    /// </summary>
    void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        DrawRootSRct = transform.Find("Root/Middle/DrawRoot").GetComponent<ScrollRect>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        ViewRootImg = transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
        XIconTxt = transform.Find("Root/TopBar/CloseBtn/XIcon").GetComponent<Text>();
        GridLygp = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();
        // IconImg through PriceTxt resolve inside the same ShopUnlockItem child that
        // shopUnlockItemPrefab references, so they belong to that one row.
        IconImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem/IconImg").GetComponent<Image>();
        ProfitNotificationTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem/ProfitNotificationTxt").GetComponent<Text>();
        BuyBtn = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem/BuyBtn").GetComponent<Button>();
        HasBuyImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem/HasBuyImg").GetComponent<Image>();
        BuyTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem/BuyBtn/BuyTxt").GetComponent<Text>();
        PriceTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem/BuyBtn/PriceTxt").GetComponent<Text>();
        shopUnlockItemPrefab = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopUnlockItem").GetComponent<ShopUnlockItemCom>();

        // Field names and paths differ here: PersonPerMinTxt reads CustomerPerMin/PersonNumTxt,
        // and the upgrade button, price, progress bar and level text sit under
        // ReputationContainer. Keep this pairing when renaming either side.
        PersonPerMinTxt = transform.Find("Root/Middle/InfoContent/CustomerPerMin/PersonNumTxt").GetComponent<Text>();
        BuildingsUnlockTxt = transform.Find("Root/Middle/InfoContent/BuildingUnlocked/UnlockBuildingNumTxt").GetComponent<Text>();
        // This object needs a UIMultiClickButton component, not a plain Button, for the lookup to
        // succeed.
        UpgradePersonBtn = transform.Find("Root/Middle/InfoContent/ReputationContainer/UpgradeReputationBtn").GetComponent<UIMultiClickButton>();
        UpgradePersonPriceTxt = transform.Find("Root/Middle/InfoContent/ReputationContainer/UpgradeReputationBtn/PriceTxt").GetComponent<Text>();
        PersonNumProgressBar = transform.Find("Root/Middle/InfoContent/ReputationContainer/ProgressBar").GetComponent<UGUIProgressBarCom>();
        LvTxt = transform.Find("Root/Middle/InfoContent/ReputationContainer/LvTxt").GetComponent<Text>();
    }
}
