/*
 * Drives one shop from its ShopModel. SetData must be called first, because it stores the model
 * that every other method reads; it then subscribes to the global events and sets up the sell
 * area, the produce area, the per-level shop model and the open and closed object roots. Event
 * handlers that carry a shop id ignore events for other shops. Stock is kept in SaveStatic: it
 * rises by one per product, falls by GetSellPrePerson per sale, and the sell area is told when it
 * runs out or comes back. OnDestroy removes the same listeners.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SmallSplitLvModel
{
    public int lv;
    public List<GameObject> gos;
    public void SetOpen(bool flag)
    {
        for (int i = 0; i < gos.Count; i++)
        {
            gos[i].SetActive(flag);
        }
    }
}
public class BaseShopCom : MonoBehaviour
{
    public int dataId = -1;
    ShopModel data;
    bool isOpen;
    public List<BaseSplitLevelShopCom> splitLevelShops = new List<BaseSplitLevelShopCom>();

    BaseSplitLevelShopCom lastSplitLevelShop;
    public BaseSellAreaCom sellArea;
    public BaseProduceAreaCom produceArea;
    [SerializeField]
    public List<SmallSplitLvModel> smallLvModels = new List<SmallSplitLvModel>();
    public List<GameObject> openGoRoot;
    public List<GameObject> closeGoRoot;

    public List<GameObject> forSellGoRoot;
    /// <summary>
    /// Only gates the unlock panel in OnClick when the shop is closed.
    /// </summary>
    bool forSell;
    public int queueNum =0;
    public Transform cameraLookPoint;

    public void SetData(ShopModel d)
    {
        data = d;
        InitEvents();
        InitSell();
        InitProduce();
        RefreshCurrentSplitShopModel();
        RefreshCurrentMaxQueueNum();
        RefreshGos();
    }
    void RefreshGos()
    {
        // Open and closed roots are always shown opposite each other; both follow IsOpen, which
        // reads the model rather than the local flag.
        openGoRoot.ForEach(g => g.SetActive(IsOpen()));
        closeGoRoot.ForEach(g => g.SetActive(!IsOpen()));
    }
    public void SetForSell(bool flag)
    {
        forSell = flag;
        forSellGoRoot.ForEach(g => g.SetActive(flag));
    }
    public int GetId()
    {
        return GetData().GetId();
    }
    public void InitSell()
    {
        sellArea.SetOpen(IsOpen());
        // Two sell intervals are read, one each for sell types 0 and 1, alongside the seller count
        // and the maximum queue length.
        sellArea.InitSellArea(GetId(), data.GetSellerNum(), data.GetCurrentMaxQueueNum(), SaveStatic.GetCurrentSellSecByShopId(data.GetId(), 0), SaveStatic.GetCurrentSellSecByShopId(data.GetId(), 1));
        sellArea.SetShopModelLv(GetCurrentShopModelLv(), GetCurrentSplitShop());
        sellArea.InitServSec();
    }
    public void InitProduce()
    {
        produceArea.SetOpen(IsOpen());
        produceArea.SetShop(GetId(), SaveStatic.GetCurrentProduceSecByShopId(data.GetId()), GetCurrentShopModelLv());
    }
    void InitEvents()
    {
        EvtDispatcher.AddListener(Events.OnShopLvChange, OnShopLvChange);
        EvtDispatcher.AddListener(Events.OnSellerNumChange, OnSellerNumChange);
        EvtDispatcher.AddListener(Events.OnSellSecLvChange, OnSellSecLvChange);
        EvtDispatcher.AddListener(Events.OnProduceSpeedLvChange, OnProduceLvChange);
        EvtDispatcher.AddListener(Events.OnDiamondShopItemLvChange, OnDiamondShopLvChange);
        EvtDispatcher.AddListener(Events.OnFinishProduce, OnFinishProduce);
        EvtDispatcher.AddListener(Events.OnShopStockNumChange, OnShopStockNumChange);
        EvtDispatcher.AddListener(Events.OnFinishSell, OnFinishSell);
        EvtDispatcher.AddListener(Events.OnQueueNumChange, OnQueueNumChange);
        EvtDispatcher.AddListener(Events.OnQuickProduce, OnQuickProduce);
        EvtDispatcher.AddListener(Events.OnQuickSell, OnQuickSell);
    }
    void OnQuickProduce(params object[] args)
    {
        float sec = (float)args[0];
        produceArea.AddQuickProduceEff(sec);
    }
    void OnQuickSell(params object[] args)
    {
        float sec = (float)args[0];
        sellArea.AddQuickSellEff(sec);
    }
    void OnShopLvChange(params object[] args)
    {
        // No shop id check here: every shop re-reads its split model and queue length on any level
        // change.
        RefreshCurrentSplitShopModel();
        RefreshCurrentMaxQueueNum();
    }
    void OnSellerNumChange(params object[] args)
    {
        // Expects the shop id first and the new seller count third.
        int shopId = (int)args[0];
        if (shopId == GetId())
        {
            int sellerNum = (int)args[2];
            sellArea.SetOpenedSellerNum(sellerNum);
        }
    }
    void OnSellSecLvChange(params object[] args)
    {
        int shopId = (int)args[0];
        if (GetId() == shopId)
        {
            // The type selects which of the two sell intervals changes, and the model turns the
            // level in the fourth argument into seconds.
            int type = (int)args[1];
            int lv = (int)args[3];

            float sec = GetData().GetSellSec(lv);
            sellArea.SetServeSec(type, sec);
        }
    }
    void OnProduceLvChange(params object[] args)
    {
        int shopId = (int)args[0];
        if (shopId == GetId())
        {
            RefreshProduceSec();
        }
    }

    void OnDiamondShopLvChange(params object[] args)
    {
        // Also not filtered by shop: a diamond shop item change recomputes both produce and sell
        // intervals from SaveStatic.
        RefreshProduceSec();
        RefreshSellSec();
        
    }
    void RefreshProduceSec()
    {
        float sec = SaveStatic.GetCurrentProduceSecByShopId(GetData().GetId());
        produceArea.SetProduceSec(sec);
    }
    void RefreshSellSec()
    {
        float sec0 = SaveStatic.GetCurrentSellSecByShopId(data.GetId(), 0);
        float sec1 = SaveStatic.GetCurrentSellSecByShopId(data.GetId(), 1);
        sellArea.SetServeSec(0, sec0);
        sellArea.SetServeSec(1, sec1);
    }
    void OnShopStockNumChange(params object[] args)
    {
        int shopId = (int)args[0];
        if (shopId == GetId())
        {
            RefreshCurrentShopStockEff();
        }
    }
    void OnFinishProduce(params object[] args)
    {
        // The shop id is the third argument because the produce area raises this event with worker
        // count, area and shop id.
        int shopId = (int)args[2];
        if (shopId.Equals(GetId()))
        {
            // Each product adds exactly one to stock, whatever the worker count.
            SaveStatic.SetShopStock(shopId, SaveStatic.GetShopStock(shopId) + 1);
            // Clears the sell area's no-stock flag as soon as NoStockGoods is false again.
            if (!NoStockGoods())
            {
                sellArea.SetNoStockGoods(false);
            }
        }
    }
    void OnFinishSell(params object[] args)
    {
        int shopId = (int)args[2];
        if (shopId.Equals(GetId()))
        {
            // Example: stock 3 with 2 per person leaves 1, still in stock; the next sale gives -1,
            // which NoStockGoods counts as empty.
            SaveStatic.SetShopStock(shopId, SaveStatic.GetShopStock(shopId) - GameStatic.GetSellPrePerson());
            if (NoStockGoods())
            {
                sellArea.SetNoStockGoods(true);
            }
        }
    }

    void OnQueueNumChange(params object[] args)
    {
        int shopId = (int)args[0];
        if (shopId.Equals(GetId()))
        {
            // The new queue count is saved on the shop model and mirrored in queueNum.
            SaveStatic.GetShopModelById(GetData().GetId()).SetCurrentQueueNum((int)args[1]);
            queueNum = (int)args[1];
        }
    }

    public bool NoStockGoods()
    {
        return GetData().GetStock() <= 0;
    }

    void RefreshCurrentSplitShopModel()
    {
        int lv = GetCurrentShopModelLv();
        // lastSplitLevelShop starts null, so the first call always switches; later calls switch
        // only when the model level points at a different split shop.
        if (lastSplitLevelShop != GetCurrentSplitShop())
        {
            lastSplitLevelShop = GetCurrentSplitShop();
            for (int i = 0; i < splitLevelShops.Count; i++)
            {
                // Only the split shop whose index equals the model level is opened, and every one
                // gets Init.
                splitLevelShops[i].SetOpen(lv == i);
                splitLevelShops[i].Init();
            }
            var splitShop = GetCurrentSplitShop();
            sellArea.SetShopModelLv(lv, splitShop);
            produceArea.SetShopModelLv(lv, splitShop);
        }
        // These refreshes run on every call, whether or not the split shop switched.
        RefreshCurrentMaxQueueNum();
        RefreshCurrentShopStockEff();
        RefreshSellerNum();
        RefreshSmallModels();
    }

    public void RefreshSmallModels()
    {
        // Uses the shop level, not the model level. Example: at level 4, groups with lv 1 and 3
        // are shown and one with lv 5 is hidden.
        int lv = GetData().GetCurrentLv();
        for (int i = 0; i < smallLvModels.Count; i++)
        {
            smallLvModels[i].SetOpen(lv >= smallLvModels[i].lv);
        }
    }
    
    public void RefreshSellerNum()
    {
        sellArea.SetOpenedSellerNum(data.GetSellerNum());
    }

    public void RefreshCurrentMaxQueueNum()
    {
        sellArea.SetMaxQueueNum(GetData().GetCurrentMaxQueueNum());
    }

    void RefreshCurrentShopStockEff()
    {
        var data = GetData();
        var splitShop = GetCurrentSplitShop();
        // The model turns current stock and capacity into an index, and the split shop then shows
        // stored-goods objects up to that index.
        int storeLv = data.GetStockLv(data.GetStock(), data.GetCurrentMaxGoodStore());
        splitShop.SetStoredGoodsEff(storeLv);
    }

    public ShopModel GetData()
    {
        return data;
    }

    public int GetCurrentShopModelLv()
    {
        return data.GetCurrentShopModelLv();
    }

    public BaseSplitLevelShopCom GetCurrentSplitShop()
    {
        // The model level indexes splitLevelShops directly, so the list needs one entry per level.
        return splitLevelShops[GetCurrentShopModelLv()];
    }

    public BaseSellAreaCom GetSellArea()
    {
        return sellArea;
    }

    public void SetOpen(bool flag)
    {
        // The flag goes to both areas, while RefreshGos still takes its state from the model's
        // IsOpen.
        isOpen = flag;

        sellArea.SetOpen(flag);
        produceArea.SetOpen(flag);
        RefreshGos();
        RefreshCurrentMaxQueueNum();
    }
    public bool IsOpen()
    {
        return data.IsOpen();
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "ShopIcon.png");
    }

    public void OnClick(Vector3 pos)
    {
        // A closed shop opens the unlock panel only when marked for sale; otherwise the click does
        // nothing.
        if (IsOpen())
        {
            EvtDispatcher.Trigger(Events.OnClickShop, GetId());
        }
        else
        {
            if (forSell)
            {
                Mgr.uiMgr.Add<SingleShopUnlockPanel>(true).SetId(GetId());
            }
        }
    }
    void OnDestroy()
    {
        // Mirrors InitEvents one for one, so any listener added there must be removed here too.
        EvtDispatcher.RemoveListener(Events.OnShopLvChange, OnShopLvChange);
        EvtDispatcher.RemoveListener(Events.OnSellerNumChange, OnSellerNumChange);
        EvtDispatcher.RemoveListener(Events.OnSellSecLvChange, OnSellSecLvChange);
        EvtDispatcher.RemoveListener(Events.OnProduceSpeedLvChange, OnProduceLvChange);
        EvtDispatcher.RemoveListener(Events.OnDiamondShopItemLvChange, OnDiamondShopLvChange);
        EvtDispatcher.RemoveListener(Events.OnFinishProduce, OnFinishProduce);
        EvtDispatcher.RemoveListener(Events.OnShopStockNumChange, OnShopStockNumChange);
        EvtDispatcher.RemoveListener(Events.OnFinishSell, OnFinishSell);
        EvtDispatcher.RemoveListener(Events.OnQueueNumChange, OnQueueNumChange);
        EvtDispatcher.RemoveListener(Events.OnQuickProduce, OnQuickProduce);
        EvtDispatcher.RemoveListener(Events.OnQuickSell, OnQuickSell);
    }
}
