/*
 * Holds the player's main save. Town ids are array positions: currentTownId indexes towns
 * directly. Every shop getter and setter finds its shop through GetShopInfoById, so each acts on
 * the current town only. Each setter keeps the old value, writes the new one, then raises an event
 * carrying the shop id, the old value and the new one, so listeners read the save already updated.
 */
using System.Collections.Generic;

/// <summary>
/// The main save: coins, diamonds, the towns and their shops, and the one-time flags. The towns
/// and shops here are the objects the town and shop models wrap.
/// </summary>
public class PlayerInfo : BaseSaveInfo {
    private const string START_COIN = "1000";

    public int currentTownId;
    public TownInfo[] towns;
    public string coin;
    public long diamond;
    public bool hasGet40Gem;
    public bool hasShowShipTutorial;
    public bool hasShowNewTutorial;
    public bool hasShowUnlockShopTutorial;
    public bool hasShowUnlockTownTutorial;
    public bool hasShowStockNotEnoughTutorial;
    public float getCoinFromVIPNum;
    public string nextShowChestTime;
    public string receive40GemsTime;
    public string stopDoubleRewardTime;
    public int sumWatchedVideoNum;
    public bool hasScholar;
    public string nextGetSignupTime;
    public bool hasGetSignupReward;

    public override void InitDefault() {
        towns = new TownInfo[] {
            TownInfo.GetDefaultTown1(),
            TownInfo.GetDefaultTown2(),
            TownInfo.GetDefaultTown3(),
            TownInfo.GetDefaultTown4()
        };
        currentTownId = 0;
        coin = START_COIN;
        diamond = 0;
        getCoinFromVIPNum = 0;
        nextShowChestTime = "";
        receive40GemsTime = "";
        stopDoubleRewardTime = "";
        nextGetSignupTime = "";
        // No sign-up is running yet, so the army may come and ask.
        hasGetSignupReward = true;
    }

    /// <summary>
    /// A new list over the same array entries, so adding or removing list items leaves towns
    /// unchanged.
    /// </summary>
    public List<TownInfo> GetAllTowns() {
        return new List<TownInfo>(towns);
    }

    public TownInfo GetCurrentTownInfo() {
        return towns[currentTownId];
    }

    /// <summary>
    /// Moves to the town and unlocks it.
    /// </summary>
    public void SetCurrentTownId(int id) {
        // The event fires after the town is set and unlocked, so listeners see the new current
        // town.
        SetCurrentTownIdWithoutEvent(id);
        EvtDispatcher.Trigger(Events.OnCurrentTownIdChange, id);
    }

    public void SetCurrentTownIdWithoutEvent(int id) {
        currentTownId = id;
        // Raises no event; an id outside 0 to towns.Length - 1 throws IndexOutOfRangeException.
        towns[id].unlocked = true;
    }

    public void SetTownInfo(TownInfo t) {
        // Replaces every entry whose id matches, not just the first; a town whose id matches none
        // is not added.
        for (int i = 0; i < towns.Length; i++) {
            if (towns[i].id == t.id) {
                towns[i] = t;
            }
        }
    }

    public void SetCurrentTownInfo(TownInfo t) {
        // Replaces by position, so t lands at currentTownId even if its own id differs.
        towns[currentTownId] = t;
    }

    /// <summary>
    /// The shop of the current town (shop ids repeat in every town).
    /// </summary>
    public ShopInfo GetShopInfoById(int shopId) {
        foreach (ShopInfo s in GetCurrentTownInfo().shops) {
            if (s.shopId == shopId) {
                return s;
            }
        }
        // Shops of other towns are never found here, even with a valid id.
        throw new System.Exception("Found no shop by id:" + shopId);
    }

    public int GetShopLv(int shopId) {
        return GetShopInfoById(shopId).lv;
    }

    public void SetShopLv(int lv, int shopId) {
        ShopInfo s = GetShopInfoById(shopId);
        // old is read before the write so the event can carry both values; the event fires even
        // when lv equals old.
        int old = s.lv;
        s.lv = lv;
        EvtDispatcher.Trigger(Events.OnShopLvChange, shopId, old, lv);
    }

    public int GetShopProduceSpeedLv(int shopId) {
        return GetShopInfoById(shopId).produceSpeedLv;
    }

    public void SetShopProduceSpeedLv(int lv, int shopId) {
        ShopInfo s = GetShopInfoById(shopId);
        int old = s.produceSpeedLv;
        s.produceSpeedLv = lv;
        EvtDispatcher.Trigger(Events.OnProduceSpeedLvChange, shopId, old, lv);
    }

    public int GetShopSellerNum(int shopId) {
        return GetShopInfoById(shopId).sellEmployeeNum;
    }

    public void SetShopSellerNum(int num, int shopId) {
        ShopInfo s = GetShopInfoById(shopId);
        int old = s.sellEmployeeNum;
        s.sellEmployeeNum = num;
        EvtDispatcher.Trigger(Events.OnSellerNumChange, shopId, old, num);
    }

    public void SetShopSellLv(int lv, int sellId, int shopId) {
        ShopInfo s = GetShopInfoById(shopId);
        // sellId indexes sellEmployeeLvs directly; an out-of-range id throws before anything
        // changes.
        int old = s.sellEmployeeLvs[sellId];
        s.sellEmployeeLvs[sellId] = lv;
        EvtDispatcher.Trigger(Events.OnSellSecLvChange, shopId, sellId, old, lv);
    }

    public int GetShopStock(int shopId) {
        return GetShopInfoById(shopId).stock;
    }

    /// <summary>
    /// Unlike the other setters, this one takes the shop id first and the new value second.
    /// </summary>
    public void SetShopStock(int shopId, int num) {
        ShopInfo s = GetShopInfoById(shopId);
        int old = s.stock;
        s.stock = num;
        EvtDispatcher.Trigger(Events.OnShopStockNumChange, shopId, old, num);
    }
}
