/*
 * Lists upgrades bought with diamonds. InitData clones one row per shop entry whose linked shop is
 * open, or whose shop id is -1, and stores the rows keyed by type. RefreshItem fills a row from
 * the diamond model and the current diamond balance. A click spends diamonds and raises the level,
 * and every stored row is refreshed when the level-change event fires. Close removes the mask and
 * listeners that Init added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CFramework;
using System.Runtime.CompilerServices;

public class DiamondUpgradePanel : UIObject
{
    public DiamondUpgradePanelCom m_panel;
    private DiamondShopModel model;
    public override void Init()
    {
        base.Init();
        
        this.m_panel = this.m_go.GetComponent<DiamondUpgradePanelCom>();
        this.InitData();
        this.InitEvents();
        Mgr.uiMgr.AddMask(this);
    }

    private void InitEvents()
    {
        EvtDispatcher.AddListener(Events.OnDiamondShopItemLvChange, OnDiamondShopItemLvChange);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
    }

    private void DisposeEvents()
    {
        EvtDispatcher.RemoveListener(Events.OnDiamondShopItemLvChange, OnDiamondShopItemLvChange);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
    }

    private void InitData()
    {
        model = SaveStatic.GetDiamondModel();
        var datas = model.GetAllShopDatas();
        for (int i = 0; i < datas.Count; i++)
        {
            var type = (eDiamondType)datas[i].DiamondType;
            var shopId = SaveStatic.GetShopIdByDiamondType(type);
            // A shopId of -1 skips the open check, so that row is always shown. Since rows are
            // keyed by type, a repeated type would throw on Add.
            if(shopId == -1 || SaveStatic.GetShopModelById(shopId).IsOpen())
            {
                var item = GetNewItem();
                RefreshItem(item, datas[i]);
                item.SetIcon(datas[i].IconName);
                dics.Add(type,item);
            }
        }
    }

    /// <summary>
    /// This holds only the rows that were shown, so refreshes touch nothing else.
    /// </summary>
    Dictionary<eDiamondType, DiamondUpgradeItemCom> dics = new Dictionary<eDiamondType, DiamondUpgradeItemCom>();

    private void RefreshItem(DiamondUpgradeItemCom item,DiamondShopData data)
    {
        var d = SaveStatic.GetDiamond();
        var t = (eDiamondType)data.DiamondType;
        item.infoTxt.text = Mgr.localizationMgr.GetStr(data.InfoTxt);
        var lv = model.GetLv(t);
        var cost = model.GetCurrentDiamondCost(t);
        // Progress is level over MaxLv: level 3 of 10 gives 0.3.
        item.progressBar.SetProgress(lv/ (float)data.MaxLv);
        item.diamondCostTxt.text = cost.ToString();
        item.diamondType = t;
        item.lvTxt.text = lv.ToString();
        // The bonus is shown as a rounded percentage, so 0.25 becomes "25%"; at level 0 it is
        // blanked.
        item.increaseTxt.text = (100 * SaveStatic.GetIncreasePrecent(t, lv)).ToString("0") + "%";
        item.SetIsFullLv(false);
        if(lv == 0)
        {
            item.increaseTxt.text = "";
        }
        // At MaxLv the row reads MAX and its button is disabled. Otherwise the button is enabled
        // only when the balance covers the cost, and the click callback is set only on that path.
        // Once set, it stays set.
        if (lv == data.MaxLv)
        {
            item.lvTxt.text = "MAX";
            item.upgradeBtn.interactable = false;
            item.SetIsFullLv(true);
        }
        else
        {
            if (d < cost)
            {
                item.upgradeBtn.interactable = false;
            }
            else
            {
                item.upgradeBtn.interactable = true;
                item.lvTxt.text = lv.ToString();
                item.onClickCallback = OnClickUpgrade;
            }
        }
    }
    private void OnDiamondShopItemLvChange(object[] args)
    {
        foreach (var item in dics)
        {
            RefreshItem(item.Value, model.GetDataByType(item.Key));
        }
    }
    private void OnClickUpgrade(eDiamondType t)
    {
        Mgr.audioMgr.PlayClickSound();
        long d = SaveStatic.GetDiamond();
        int cost = model.GetCurrentDiamondCost(t);
        // The balance is checked again at click time; if it is short, nothing is spent and the
        // level is unchanged.
        if (d >= cost)
        {
            SaveStatic.SetDiamond(d - cost);
            model.SetLv(t, model.GetLv(t) + 1);
            Mgr.analyMgr.Event("DiamondSpend_Upgrade" + t.ToString(), model.GetLv(t).ToString());
        }
    }

    private DiamondUpgradeItemCom GetNewItem()
    {
        // Each row is a clone of the template row placed under the template's parent, with scale
        // reset to one and made active.
        var go = GameObject.Instantiate(m_panel.itemPrefab.gameObject, m_panel.itemPrefab.transform.parent);
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        return go.GetComponent<DiamondUpgradeItemCom>();
    }
    private void OnClickClose()
    {
        Mgr.audioMgr.PlayClickSound();
        Mgr.uiMgr.Close<DiamondUpgradePanel>();
    }
    public override void Close()
    {
        // This reverses Init by closing the mask and removing the event and button listeners.
        Mgr.uiMgr.CloseMask(this);

        DisposeEvents();
        base.Close();
    }
}
