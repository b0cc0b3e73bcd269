/*
 * Stores one entry per upgrade type, keyed by the eDiamondType number. A type with no entry reads
 * as level 0.
 */
using System.Collections.Generic;

/// <summary>
/// The levels of the diamond upgrades, one item per upgrade bought.
/// </summary>
public class DiamondShopInfo : BaseSaveInfo {
    public List<DiamondShopItemInfo> items;

    public override void InitDefault() {
        items = new List<DiamondShopItemInfo>();
    }

    public int GetLv(eDiamondType t) {
        foreach (DiamondShopItemInfo item in items) {
            if (item.typeId == (int)t) {
                return item.level;
            }
        }
        return 0;
    }

    public void SetLv(eDiamondType t, int lv) {
        // The first write adds an entry and later writes overwrite it, so each type is listed
        // once.
        DiamondShopItemInfo found = items.Find(item => item.typeId == (int)t);
        if (found == null) {
            items.Add(new DiamondShopItemInfo((int)t, lv));
        } else {
            found.level = lv;
        }
        // Fires on every call, even when the level is unchanged.
        EvtDispatcher.Trigger(Events.OnDiamondShopItemLvChange, t, lv);
    }

    /// <summary>
    /// Sums the levels across all types; levels 2 and 3 give 5.
    /// </summary>
    public int GetAllLv() {
        int sum = 0;
        foreach (DiamondShopItemInfo item in items) {
            sum += item.level;
        }
        return sum;
    }
}
