/*
 * Shows a panel listing every shop with its unlock button, plus the level upgrade for the town's
 * person count. Init looks up the panel component, fills the person section, subscribes to events,
 * builds the shop rows and adds a UI mask; Close undoes the mask and listeners and then raises a
 * close event. RefreshAllShops runs on shop-unlock and coin-change events and ends by redrawing
 * the person section, so both halves stay in step with the coin balance. Both click handlers spend
 * coins through SaveStatic, and a successful shop unlock also closes the panel.
 */
using System.Collections.Generic;
using CFramework;
using UnityEngine;
using UnityEngine.UI;

public class ShopUnlockPanel : UIObject
{
    public ShopUnlockPanelCom m_panel;

    /// <summary>
    /// One row per shop model, matched by index; rows are created only on the first refresh and
    /// reused after that.
    /// </summary>
    private List<ShopUnlockItemCom> items = new List<ShopUnlockItemCom>();
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<ShopUnlockPanelCom>();
        InitPersonData();
        InitEvents();
        InitShops();
        Mgr.uiMgr.AddMask(this);
    }

    private void InitPersonData(object[] args = null)
    {
        // A cost of -1 means the person level is already at its maximum, so the panel shows MAX
        // and hides the upgrade button.
        System.Numerics.BigInteger currentCost = SaveStatic.GetCurrentPersonCost();
        
        int totalLv = Mgr.protoMgr.GetData().m_TrafficData.Count;
        bool lvUpBtnState = true;
        if (currentCost == -1)
        {
            lvUpBtnState = false;
            m_panel.PersonNumProgressBar.SetProgress(1f);
            m_panel.UpgradePersonPriceTxt.text = "MAX";
            m_panel.LvTxt.text = "Lv.MAX";
        }
        else
        {
            lvUpBtnState = SaveStatic.HasEnoughCoin(SaveStatic.GetCurrentPersonCost());
            // Progress is the current level over the number of traffic entries, so level 3 of 10
            // entries fills the bar to 0.3.
            m_panel.PersonNumProgressBar.SetProgress((float)SaveStatic.GetPersonLv() / (float)totalLv);
            m_panel.UpgradePersonPriceTxt.text = StringUtils.GetNumStr(currentCost);
            m_panel.LvTxt.text = "Lv." + SaveStatic.GetPersonLv();
        }

        m_panel.UpgradePersonBtn.SetActive(lvUpBtnState);
        m_panel.PersonPerMinTxt.text = SaveStatic.GetCurrentPersonNum().ToString();
        
        int totalShopsNum = SaveStatic.GetAllShopModels().Count;
        int opendBuildings = 0;
        // Counts open shops for the "opened/total" label, so 2 open out of 5 shows "2/5".
        SaveStatic.GetAllShopModels().ForEach(s =>
        {
            if (s.IsOpen())
            {
                opendBuildings++;
            }
        });
        m_panel.BuildingsUnlockTxt.text = opendBuildings + "/" + totalShopsNum;
    }

    public void InitShops()
    {
        RefreshAllShops();
    }

    public void InitEvents()
    {
        EvtDispatcher.AddListener(Events.OnUnlockShop, RefreshAllShops);
        EvtDispatcher.AddListener(Events.OnCoinChange, RefreshAllShops);
        EvtDispatcher.AddListener(Events.OnTownPersonNumChange, InitPersonData);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.UpgradePersonBtn.SetCallback(OnClickUpgradePersonNum);
    }

    public void DisposeEvents()
    {
        EvtDispatcher.RemoveListener(Events.OnUnlockShop, RefreshAllShops);
        EvtDispatcher.RemoveListener(Events.OnCoinChange, RefreshAllShops);
        EvtDispatcher.RemoveListener(Events.OnTownPersonNumChange, InitPersonData);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
    }

    private void OnClickClose()
    {
        Mgr.uiMgr.Close<ShopUnlockPanel>(true, false);
    }

    private void OnClickUpgradePersonNum()
    {
        System.Numerics.BigInteger cost = SaveStatic.GetCurrentPersonCost();
        if (SaveStatic.HasEnoughCoin(cost))
        {
            SaveStatic.SetCoin(SaveStatic.GetCoin() - cost);
            // The level goes up only after the coins are taken; the analytics event is skipped
            // when the new level is 1.
            SaveStatic.SetPersonLv(SaveStatic.GetPersonLv() + 1);

            // Analytics
            if (SaveStatic.GetPersonLv() != 1)
            {
                Mgr.analyMgr.Event("Data_New_HumanTrafficUpgrade");
            }
        }
    }
    

    public Transform GetTownUpgradePersonBtnTransform()
    {
        return m_panel.UpgradePersonBtn.transform;
    }

    /// <summary>
    /// Leaves the upgrade button as the only usable control by turning off the close button and
    /// every row's buy button.
    /// </summary>
    public void DisableOtherButtonExceptUpgradePerson()
    {
        DisableCloseBtn();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].buyBtn.interactable = false;
        }
    }

    public void DisableCloseBtn()
    {
        m_panel.CloseBtn.interactable = false;
    }

    public void DisablePersonBtn()
    {
        m_panel.UpgradePersonBtn.SetActive(false);
    }

    public Transform GetUnlockShopBtnTransform()
    {
        // Returns the buy button of the second row, so at least two rows must already exist.
        return items[1].buyBtn.transform;
    }

    public void EnableCloseButtonsOnShopUnlockPanel()
    {
        m_panel.CloseBtn.interactable = true;
    }

    public Transform GetCloseBtnTransform()
    {
        return m_panel.CloseBtn.transform;
    }
    
    private void RefreshAllShops(object[] args = null)
    {
        List<ShopModel> models = SaveStatic.GetAllShopModels();
        if (items.Count == 0)
        {
            for (int i = 0; i < models.Count; i++)
            {
                GameObject go = GameObject.Instantiate(m_panel.shopUnlockItemPrefab.gameObject);
                ShopUnlockItemCom com = go.GetComponent<ShopUnlockItemCom>();
                go.SetActive(true);
                // Clones go under the prefab's parent so that they sit in the same list layout as
                // the prefab.
                go.transform.SetParent(m_panel.shopUnlockItemPrefab.transform.parent);
                go.transform.localScale = Vector3.one;
                items.Add(com);
            }
        }

        for (int i = 0; i < models.Count; i++)
        {
            int id = models[i].GetId();
            string icon = models[i].GetIcon();
            string name = models[i].GetName();
            string unlockCostStr = models[i].GetUnlockCostStr();
            System.Numerics.BigInteger shopCost = models[i].GetUnlockCostBigInt();
            System.Numerics.BigInteger haveCost = SaveStatic.GetCoin();
            items[i].Set(id, GetShopIcon(icon), name, unlockCostStr, OnClickUnlock);
            // The second flag is true only for the first shop or when the shop before it is open,
            // so shops unlock in list order: shop 3 becomes available only once shop 2 is open.
            items[i].SetHasBought(models[i].IsOpen(),
                i == 0 || models[i-1].IsOpen(),
                shopCost <= haveCost,
                SaveStatic.CurrentTownCanUnlockShop(id));
        }
        
        // Redraws the person section so that the upgrade button follows the new coin balance.
        InitPersonData();
    }

    private Sprite GetShopIcon(string name)
    {
        return Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, name);
    }


    private void OnClickUnlock(int id)
    {
        System.Numerics.BigInteger cost = SaveStatic.GetShopModelById(id).GetUnlockCostBigInt();
        System.Numerics.BigInteger have = SaveStatic.GetCoin();
        // Coins and the town rule are checked again at click time, because the row state can lag
        // behind the save data.
        if (have >= cost && SaveStatic.CurrentTownCanUnlockShop(id))
        {
            SaveStatic.SetCoin(have - cost);
            SaveStatic.UnlockShop(id);
            // Close
            Mgr.uiMgr.Close<ShopUnlockPanel>(true, false);
            // Analytics
            string nowTownId = SaveStatic.GetCurrentTownInfo().id.ToString();
            // The event name joins the current town id and the shop id, for example town 2 and
            // shop 5 give "Data_UnlockShop_2_5".
            Mgr.analyMgr.Event("Data_UnlockShop_"+nowTownId+"_"+id);
        }
    }

    public override void Close()
    {
        Mgr.uiMgr.CloseMask(this);
        // Removing the listeners here stops a closed panel from reacting to later coin or unlock
        // events.
        DisposeEvents();
        EvtDispatcher.Trigger(Events.OnShopUnlockPanelClose);
        base.Close();
    }
}
