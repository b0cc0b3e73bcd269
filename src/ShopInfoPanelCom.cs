/*
 * Looks up the widgets of a shop information panel by fixed child paths under this object's
 * transform and stores them in public fields for other scripts to read. The lookups run in Awake
 * and replace any values set in the Inspector, so readers should use the fields only after Awake
 * has run. Every path is relative to the panel root, so renaming or moving a child breaks its
 * lookup. The fields named as prefabs, such as UpgradePrefab and ProductInfoItemPrefab, point at
 * children already placed in the panel's own hierarchy and not at separate assets.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Button CloseBtn;
    public ScrollRect DrawRootSRct;
    public Text XIconTxt;
    public Image ViewRootImg;
    public Image ProduceIconImg;
    public LayoutGroup GridLygp;
    public Image IconImg;
    public Text ProfitTxt;
    public Text TitleTxt;
    public Text InfoTxt;
    public Text AttributeNameTxt;
    public Text AttributeValueTxt;
    public Text CostTxt;
    public Text UpgradeTxt;
    public Text ShopLvTxt;
    public Text ShopNameTxt;
    public Text MultiTxt;
    public Text ProductNameTxt;
    public Button CloseProductInfoBtn;
    public ShopLvProgressBarItemCom ShopLvProgressBarItem;
    public ShopInfoAttributeItemCom AttributePrefab;
    public ShopInfoUpgradeItemCom UpgradePrefab, UpgradeSpdPrefab;
    public Button PreShopBtn, NextShopBtn;
    public GameObject PreOpenBtn, NextOpenBtn, PreCloseBtn, NextCloseBtn;
    public Button ProductInfoBtn;
    public ShopInfoPanelProductItemCom ProductInfoItemPrefab;
    public GameObject ProductInfoGo;
    /// <summary>
    /// Unity calls Awake once, when the object is first activated and before Start. If a path is
    /// missing, Find returns null and the chained GetComponent throws a NullReferenceException,
    /// which stops all the assignments after it. A child that exists but lacks the component leaves
    /// its field null.
    /// </summary>
    void Awake()
    {
        ProductNameTxt = transform.Find("Root/Middle/InfoContent/ProductNameTxt").GetComponent<Text>();
        ProfitTxt = transform.Find("Root/Middle/InfoContent/ShopProfit/ProfitTxt").GetComponent<Text>();
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        DrawRootSRct = transform.Find("Root/Middle/DrawRoot").GetComponent<ScrollRect>();
        XIconTxt = transform.Find("Root/TopBar/CloseBtn/XIcon").GetComponent<Text>();
        ViewRootImg = transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
        ProduceIconImg = transform.Find("Root/Middle/InfoContent/ProduceIcon").GetComponent<Image>();
        GridLygp = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();
        // IconImg, TitleTxt, InfoTxt, CostTxt and UpgradeTxt all resolve inside the single
        // UpgradeItem child that UpgradePrefab also references, so they are that row's own widgets
        // and not panel-wide ones.
        IconImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/IconImg").GetComponent<Image>();
        TitleTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/TitleTxt").GetComponent<Text>();
        InfoTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/InfoTxt").GetComponent<Text>();
        // AttributeNameTxt and AttributeValueTxt sit inside the same AttributeItem object that
        // AttributePrefab points to.
        AttributeNameTxt = transform.Find("Root/Middle/InfoContent/RightContent/Grid/AttributeItem/AttributeNameTxt").GetComponent<Text>();
        AttributeValueTxt = transform.Find("Root/Middle/InfoContent/RightContent/Grid/AttributeItem/AttributeValueTxt").GetComponent<Text>();
        CostTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/ConfirmBtn/CostTxt").GetComponent<Text>();
        UpgradeTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/ConfirmBtn/UpgradeTxt").GetComponent<Text>();
        MultiTxt = transform.Find("Root/Middle/InfoContent/ShopLv/MultiTxt").GetComponent<Text>();
        ProductInfoBtn = transform.Find("Root/Middle/InfoContent/IconImg").GetComponent<Button>();
        AttributePrefab = transform.Find("Root/Middle/InfoContent/RightContent/Grid/AttributeItem").GetComponent<ShopInfoAttributeItemCom>();
        UpgradePrefab = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem").GetComponent<ShopInfoUpgradeItemCom>();
        UpgradeSpdPrefab = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeSpdItem").GetComponent<ShopInfoUpgradeItemCom>();
        ShopLvProgressBarItem = transform.Find("Root/Middle/InfoContent/ShopLv").GetComponent<ShopLvProgressBarItemCom>();
        ShopLvTxt = transform.Find("Root/Middle/InfoContent/LvTxt").GetComponent<Text>();
        ShopNameTxt = transform.Find("Root/TopBar/NameTxt").GetComponent<Text>();

        // LeftBtn and RightBtn are each looked up twice, once as a Button and once as a GameObject
        // for PreOpenBtn and NextOpenBtn, so both pairs of fields refer to the same objects. The
        // close variants are separate sibling objects.
        PreShopBtn = transform.Find("Root/BottomBar/LeftBtn").GetComponent<Button>();
        NextShopBtn = transform.Find("Root/BottomBar/RightBtn").GetComponent<Button>();
        PreOpenBtn = transform.Find("Root/BottomBar/LeftBtn").gameObject;
        NextOpenBtn = transform.Find("Root/BottomBar/RightBtn").gameObject;
        PreCloseBtn = transform.Find("Root/BottomBar/LeftCloseBtn").gameObject;
        NextCloseBtn = transform.Find("Root/BottomBar/RightCloseBtn").gameObject;
        ProductInfoItemPrefab = transform.Find("Root/ProductInfoGo/Grid/IconItem").GetComponent<ShopInfoPanelProductItemCom>();

        // The Mask child of ProductInfoGo must carry a Button component because it serves as
        // CloseProductInfoBtn.
        CloseProductInfoBtn = transform.Find("Root/ProductInfoGo/Mask").GetComponent<Button>();
        ProductInfoGo = transform.Find("Root/ProductInfoGo").gameObject;
    }
}
