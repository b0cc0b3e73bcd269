/*
 * Shows one shop and sells its upgrades for coins. Init wires the buttons, subscribes every event
 * in DATA_EVENTS to a full redraw and makes the two kept upgrade rows; InitData sets the shop
 * model and draws. Refresh rebuilds the attribute, seller and hire rows each time, and the
 * tutorial flags decide which buttons may be pressed. Buy never redraws by itself: the panel
 * redraws after a purchase only when one of DATA_EVENTS fires. Close undoes the subscriptions and
 * the mask, then announces the close.
 */
using System;
using System.Collections.Generic;
using CFramework;
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

/// <summary>
/// One open shop: its level, profit, product and attributes, and its upgrades (profit level,
/// produce speed, each seller's speed, hiring the next seller), each paid in coins. InitData must
/// be called after opening.
/// </summary>
public class ShopInfoPanel : UIObject
{
    /// <summary>
    /// The changes that redraw the panel.
    /// </summary>
    private static readonly Events[] DATA_EVENTS = { Events.OnCoinChange, Events.OnShopLvChange, Events.OnProduceSpeedLvChange,
        Events.OnSellerNumChange, Events.OnSellSecLvChange, Events.OnDiamondShopItemLvChange };

    public ShopInfoPanelCom m_panel;
    /// <summary>
    /// Null until InitData; every Refresh reads it, so drawing before InitData throws.
    /// </summary>
    private ShopModel model;
    /// <summary>
    /// Objects made since the last Refresh; the next Refresh destroys them all.
    /// </summary>
    private List<GameObject> rows = new List<GameObject>();
    /// <summary>
    /// Made once and kept, so the tutorial's pointer stays on the same buttons; the other rows
    /// are made anew on each refresh.
    /// </summary>
    private ShopInfoUpgradeItemCom profitRow;
    private ShopInfoUpgradeItemCom produceRow;
    /// <summary>
    /// Tutorial locks: only the profit button works, or not even that one.
    /// </summary>
    private bool onlyProfitBtn;
    /// <summary>
    /// Nothing in this class clears either flag once set.
    /// </summary>
    private bool profitBtnDisabled;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<ShopInfoPanelCom>();
        m_panel.UpgradePrefab.gameObject.SetActive(false);
        m_panel.UpgradeSpdPrefab.gameObject.SetActive(false);
        m_panel.AttributePrefab.gameObject.SetActive(false);
        m_panel.ProductInfoItemPrefab.gameObject.SetActive(false);
        m_panel.ProductInfoGo.SetActive(false);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.PreShopBtn.onClick.AddListener(OnClickPreShop);
        m_panel.NextShopBtn.onClick.AddListener(OnClickNextShop);
        m_panel.ProductInfoBtn.onClick.AddListener(OnClickProductInfo);
        m_panel.CloseProductInfoBtn.onClick.AddListener(OnClickCloseProductInfo);
        foreach (Events e in DATA_EVENTS)
        {
            // Each data event triggers a full Refresh; since these listeners exist from Init on,
            // InitData must run before any of them fires.
            EvtDispatcher.AddListener(e, OnDataChange);
        }
        // Paired with CloseMask in Close; ScreenControlCom sends no taps to the town while
        // Mgr.uiMgr.HasMask() is true.
        Mgr.uiMgr.AddMask(this);
        profitRow = AddRow(m_panel.UpgradePrefab);
        produceRow = AddRow(m_panel.UpgradeSpdPrefab);
        // AddRow put the two kept rows into rows; clearing the list takes them out so Refresh
        // never destroys them.
        rows.Clear();
    }

    public void InitData(ShopModel m)
    {
        model = m;
        // Also used by the neighbour buttons to switch this same panel to another shop; the
        // tutorial flags carry over.
        Refresh();
    }

    private void OnDataChange(object[] args)
    {
        Refresh();
    }

    private void Refresh()
    {
        int id = model.GetId();
        int lv = model.GetCurrentLv();
        // Read once and used both for the header and for the profit row.
        string profit = SaveStatic.GetShopProfitById(id).GetNumStr();
        m_panel.ShopNameTxt.text = model.GetName();
        m_panel.ShopLvTxt.text = Mgr.localizationMgr.GetStr("CommonLv") + "." + lv;
        m_panel.ProfitTxt.text = profit;
        m_panel.ProductNameTxt.text = model.GetCurrentProductName();
        m_panel.ProduceIconImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, model.GetCurrentProductIcon());
        m_panel.MultiTxt.text = "x" + model.GetCurrentMulti().ToString("0");
        m_panel.ShopLvProgressBarItem.SetLvl(lv, model.GetLastProductShopLv(), model.GetNextProductShopLv());
        m_panel.ShopLvProgressBarItem.SetMultTxt("x" + model.GetNextMulti().ToString("0"));
        RefreshNeighbourBtns();

        // Destroys attribute, seller and hire rows and any product info items, since
        // OnClickProductInfo also puts those in rows.
        rows.ForEach(r => GameObject.Destroy(r));
        rows.Clear();
        AddAttribute(eAttribute.Coin, SaveStatic.GetCurrentShopProfitPerminById(id).GetNumStr() + "/" + Mgr.localizationMgr.GetStr("CommonMin"));
        AddAttribute(eAttribute.Time, SaveStatic.GetCurrentProduceSecByShopId(id).ToString("0.00") + Mgr.localizationMgr.GetStr("CommonSec"));
        AddAttribute(eAttribute.Person, model.GetSellerNum() + "/" + model.GetMaxSNum());
        AddAttribute(eAttribute.Stock, model.GetStock() + "/" + model.GetCurrentMaxGoodStore());

        BigInteger profitCost = SaveStatic.GetCurrentShopUpgradeCost(id);
        profitRow.Set(Mgr.localizationMgr.GetStr("ShopInfoPanelProfit"), model.GetCurrentProductIcon(),
            profit, Mgr.localizationMgr.GetStr("ShopInfoPanelUpgrade"),
            profitCost.GetNumStr(), lv.ToString(), OnClickUpgradeProfit);
        // The profit row obeys profitBtnDisabled only; every other row obeys onlyProfitBtn.
        SetBuyable(profitRow, lv < model.GetMaxProfitLvl(), profitCost, !profitBtnDisabled);

        int produceLv = model.GetProduceSpdLv();
        BigInteger produceCost = SaveStatic.GetProduceUpgradeCostByShopId(id);
        // The bar takes a fraction and the text an integer percent: level 7 of 20 gives 0.35 and
        // 700 / 20 = 35, while level 1 of 3 shows 33 by integer division. A max level of 0 would
        // make the integer division throw.
        produceRow.Set(Mgr.localizationMgr.GetStr("ShopInfoPanelProduce"), model.GetIcon(), "", Mgr.localizationMgr.GetStr("ShopInfoPanelUpgrade"),
            produceCost.GetNumStr(), produceLv / (float)model.GetMaxProduceLv(), produceLv,
            SaveStatic.GetCurrentProduceSecByShopId(id), "", (produceLv * 100 / model.GetMaxProduceLv()).ToString(), OnClickUpgradeProduce);
        SetBuyable(produceRow, produceLv < model.GetMaxProduceLv(), produceCost, !onlyProfitBtn);

        for (int i = 0; i < model.GetSellerNum(); i++)
        {
            // A copy per pass: a for loop's variable is shared by all passes, so a lambda
            // capturing i would upgrade seller GetSellerNum() whichever button was pressed.
            int sellerId = i;
            int sellLv = SaveStatic.GetShopSellLv(id, sellerId);
            BigInteger sellCost = SaveStatic.GetSellUpgradeCostByShopId(id, sellerId);
            ShopInfoUpgradeItemCom sellRow = AddRow(m_panel.UpgradeSpdPrefab);
            // Sellers are numbered from 1 on screen but from 0 in the save.
            sellRow.Set(Mgr.localizationMgr.GetStr("ShopInfoPanelSeller") + (sellerId + 1), model.GetIcon(), "", Mgr.localizationMgr.GetStr("ShopInfoPanelUpgrade"),
                sellCost.GetNumStr(), sellLv / (float)model.GetMaxSellLv(), sellLv,
                SaveStatic.GetCurrentSellSecByShopId(id, sellerId), "", (sellLv * 100 / model.GetMaxSellLv()).ToString(), () => OnClickUpgradeSell(sellerId));
            SetBuyable(sellRow, sellLv < model.GetMaxSellLv(), sellCost, !onlyProfitBtn);
        }

        // The hire row appears only while another seller can be hired, so its notMax is always
        // true.
        if (model.GetSellerNum() < model.GetMaxSNum())
        {
            BigInteger hireCost = model.GetNextSellerPrice();
            ShopInfoUpgradeItemCom hireRow = AddRow(m_panel.UpgradePrefab);
            hireRow.Set(Mgr.localizationMgr.GetStr("ShopInfoPanelHire"), model.GetIcon(), "", Mgr.localizationMgr.GetStr("ShopInfoPanelHire"),
                hireCost.GetNumStr(), "", OnClickHireSeller);
            SetBuyable(hireRow, true, hireCost, !onlyProfitBtn);
        }
    }

    private void AddAttribute(eAttribute attr, string value)
    {
        GameObject go = GameObject.Instantiate(m_panel.AttributePrefab.gameObject, m_panel.AttributePrefab.transform.parent);
        go.SetActive(true);
        rows.Add(go);
        ShopInfoAttributeItemCom item = go.GetComponent<ShopInfoAttributeItemCom>();
        item.SetAttributeName(attr.ToString());
        item.SetAttributeValue(value);
        item.SetIcon(attr, Color.white);
    }

    private ShopInfoUpgradeItemCom AddRow(ShopInfoUpgradeItemCom template)
    {
        GameObject go = GameObject.Instantiate(template.gameObject, template.transform.parent);
        go.SetActive(true);
        rows.Add(go);
        return go.GetComponent<ShopInfoUpgradeItemCom>();
    }

    /// <summary>
    /// A row at its top level hides its button; one the player cannot pay for cannot be pressed.
    /// </summary>
    private void SetBuyable(ShopInfoUpgradeItemCom row, bool notMax, BigInteger cost, bool allowed)
    {
        // A maxed row hides its button even when the player could pay.
        row.SetBtnActive(notMax);
        // Coins are read at redraw time; a button stays as drawn until the next Refresh.
        row.btn.GetComponent<Button>().interactable = allowed && SaveStatic.HasEnoughCoin(cost);
    }

    /// <summary>
    /// Pays the cost and runs the upgrade, only when the coins are there.
    /// </summary>
    private void Buy(BigInteger cost, Action upgrade)
    {
        // Checked again at click time, as coins may have dropped since the last redraw; with too
        // few coins nothing changes and no sound plays.
        if (!SaveStatic.HasEnoughCoin(cost))
        {
            return;
        }
        // Coins go first, then the upgrade, whose new level is read from the model only now, as
        // current level + 1.
        SaveStatic.SetCoin(SaveStatic.GetCoin() - cost);
        upgrade();
        Mgr.audioMgr.PlayClickSound();
    }

    private void OnClickUpgradeProfit()
    {
        int id = model.GetId();
        // The cost is read before the upgrade, at the current level.
        Buy(SaveStatic.GetCurrentShopUpgradeCost(id), () => SaveStatic.SetShopLv(model.GetCurrentLv() + 1, id));
    }

    private void OnClickUpgradeProduce()
    {
        int id = model.GetId();
        Buy(SaveStatic.GetProduceUpgradeCostByShopId(id), () => SaveStatic.SetShopProduceSpeedLv(model.GetProduceSpdLv() + 1, id));
    }

    private void OnClickUpgradeSell(int sellerId)
    {
        int id = model.GetId();
        // Arguments go as level, seller index, shop id, the same order as
        // PlayerInfo.SetShopSellLv.
        Buy(SaveStatic.GetSellUpgradeCostByShopId(id, sellerId), () => SaveStatic.SetShopSellLv(SaveStatic.GetShopSellLv(id, sellerId) + 1, sellerId, id));
    }

    private void OnClickHireSeller()
    {
        int id = model.GetId();
        Buy(model.GetNextSellerPrice(), () => SaveStatic.SetShopSellerNum(model.GetSellerNum() + 1, id));
    }

    /// <summary>
    /// The open shops before and after this one, in the town's order.
    /// </summary>
    private ShopModel GetNeighbour(int step)
    {
        List<ShopModel> open = SaveStatic.GetUnlockedShopModels();
        // If model isn't in the list, IndexOf gives -1, so step 1 yields index 0, the first open
        // shop, and step -1 yields null.
        int i = open.IndexOf(model) + step;
        return i >= 0 && i < open.Count ? open[i] : null;
    }

    private void RefreshNeighbourBtns()
    {
        // Under either tutorial lock both neighbour arrows show their closed state.
        bool hasPre = GetNeighbour(-1) != null && !onlyProfitBtn;
        bool hasNext = GetNeighbour(1) != null && !onlyProfitBtn;
        // Each side shows exactly one of its open and closed buttons.
        m_panel.PreOpenBtn.SetActive(hasPre);
        m_panel.PreCloseBtn.SetActive(!hasPre);
        m_panel.NextOpenBtn.SetActive(hasNext);
        m_panel.NextCloseBtn.SetActive(!hasNext);
    }

    private void OnClickPreShop()
    {
        ShopModel pre = GetNeighbour(-1);
        if (pre != null)
        {
            InitData(pre);
        }
    }

    private void OnClickNextShop()
    {
        ShopModel next = GetNeighbour(1);
        if (next != null)
        {
            InitData(next);
        }
    }

    /// <summary>
    /// The shop's products, each with the level that brings it and its profit multiple.
    /// </summary>
    private void OnClickProductInfo()
    {
        m_panel.ProductInfoGo.SetActive(true);
        List<ProductData> products = model.GetProductDatas();
        int[] lvs = model.GetUnlockStoreLvl();
        // Stops at the shorter of the product list and the level table, so an unmatched product
        // gets no row.
        for (int i = 0; i < products.Count && i < lvs.Length; i++)
        {
            GameObject go = GameObject.Instantiate(m_panel.ProductInfoItemPrefab.gameObject, m_panel.ProductInfoItemPrefab.transform.parent);
            go.SetActive(true);
            rows.Add(go);
            ShopInfoPanelProductItemCom item = go.GetComponent<ShopInfoPanelProductItemCom>();
            item.SetData(products[i].Icon, lvs[i], model.GetMultiAtProductLv(i));
            // With levels 1, 25, 50 and shop level 30, the first two items show as reached.
            item.SetActive(model.GetCurrentLv() >= lvs[i]);
        }
    }

    private void OnClickCloseProductInfo()
    {
        m_panel.ProductInfoGo.SetActive(false);
        // Refresh also removes the product items made on opening, which sit in rows.
        Refresh();
    }

    private void OnClickClose()
    {
        Mgr.uiMgr.Close<ShopInfoPanel>();
    }

    public Transform GetUpgradeBtnTransform()
    {
        // profitRow outlives every Refresh, so this Transform stays valid while the panel is open.
        return profitRow.btn.transform;
    }

    public Transform GetCloseBtnTransform()
    {
        return m_panel.CloseBtn.transform;
    }

    /// <summary>
    /// The tutorial's step after the upgrades: no upgrade may be bought.
    /// </summary>
    public void DisableProfitBtn()
    {
        profitBtnDisabled = true;
        // Setting onlyProfitBtn as well locks every other row and the neighbour arrows.
        onlyProfitBtn = true;
        Refresh();
    }

    /// <summary>
    /// The tutorial's upgrade step: only the profit level may be bought, and the panel stays open.
    /// </summary>
    public void DisableOtherButtonExceptUpgradeShopLv()
    {
        onlyProfitBtn = true;
        m_panel.CloseBtn.interactable = false;
        m_panel.ProductInfoBtn.interactable = false;
        Refresh();
    }

    public void EnableCloseButtonsOnShopInfoPanel()
    {
        // Turns only the close button back on; ProductInfoBtn stays off and onlyProfitBtn stays
        // set.
        m_panel.CloseBtn.interactable = true;
    }

    public override void Close()
    {
        foreach (Events e in DATA_EVENTS)
        {
            EvtDispatcher.RemoveListener(e, OnDataChange);
        }
        Mgr.uiMgr.CloseMask(this);
        base.Close();
        // Raised after base.Close, when this panel has already dropped its listeners and mask.
        EvtDispatcher.Trigger(Events.OnShopInfoPanelClose);
    }
}
