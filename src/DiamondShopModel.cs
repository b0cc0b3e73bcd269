/*
 * Joins the fixed per-type upgrade rows (DiamondShopData) with the player's per-type levels
 * (DiamondShopInfo). Each bonus is the row's Upgrade times the current level. The price of the
 * next level is read by reflection from a field named "Lv" followed by that level number.
 * GetDataByType throws for a type with no row, so every getter that uses it throws for such a
 * type.
 */
using CFramework;
using System;
using System.Collections.Generic;
public class DiamondShopModel
{
    private List<DiamondShopData> data;
    private DiamondShopInfo info;
    public DiamondShopModel(List<DiamondShopData> d, DiamondShopInfo i)
    {
        data = d;
        info = i;
    }
    /// <summary>
    /// Example: at level 2 the cost is read from field Lv3; at MaxLv it returns 0, with nothing
    /// left to buy.
    /// </summary>
    public int GetCurrentDiamondCost(eDiamondType t)
    {
        DiamondShopData constData = GetDataByType(t);
        Type constType = typeof(DiamondShopData);
        int nextLv = info.GetLv(t) + 1;
        if (nextLv > GetDataByType(t).MaxLv)
        {
            return 0;
        }
        // GetField gives null when no such public field exists, and the cast assumes an int field.
        return (int)constType.GetField("Lv" + nextLv).GetValue(constData);
    }
    public string GetIconName(eDiamondType t)
    {
        return GetDataByType(t).IconName;
    }
    public int GetMaxLv(eDiamondType t)
    {
        return GetDataByType(t).MaxLv;
    }
    public void SetLv(eDiamondType t, int lv)
    {
        info.SetLv(t, lv);
    }
    public int GetLv(eDiamondType t)
    {
        return info.GetLv(t);
    }
    /// <summary>
    /// Only the per-shop cost-cut types (BakeryCostLow to JewelryCostLow) are accepted; others throw.
    /// </summary>
    public float GetCostLowPercent(eDiamondType t)
    {
        int lv = info.GetLv(t);
        // Accepts every enum value declared before AllShopProduceCostLow, so this depends on enum
        // order; with Upgrade 2 and level 3 it returns 6.
        if (t < eDiamondType.AllShopProduceCostLow)
        {
            DiamondShopData constData = GetDataByType(t);
            return constData.Upgrade * lv;
        }
        throw new Exception("No such cost low selection:" + t.ToString());
    }
    public float GetSpdUpPercent(eDiamondType t)
    {
        int lv = info.GetLv(t);
        // Only the per-shop speed-up types (BakerySpdUp to JewelrySpdUp) are accepted.
        if (t >= eDiamondType.BakerySpdUp && t < eDiamondType.AllShopSellSpdUp)
        {
            DiamondShopData constData = GetDataByType(t);
            return constData.Upgrade * lv;
        }
        throw new Exception("No such prod spdup selection:" + t.ToString());
    }
    /// <summary>
    /// Uses the passed lv instead of the stored level, for any type, so a caller can get the value
    /// at a level not yet reached.
    /// </summary>
    public float GetIncreasePrecent(eDiamondType t, int lv)
    {
        DiamondShopData constData = GetDataByType(t);
        return constData.Upgrade * lv;
    }

    public List<DiamondShopData> GetAllShopDatas()
    {
        return data;
    }
    /// <summary>
    /// The all-shop, VIP and town getters below use the same Upgrade-times-level formula for one
    /// fixed type each.
    /// </summary>
    public float GetAllShopSellSpdUpPercent()
    {
        return GetDataByType(eDiamondType.AllShopSellSpdUp).Upgrade * info.GetLv(eDiamondType.AllShopSellSpdUp);
    }
    public float GetVIPBounsUp()
    {
        return GetDataByType(eDiamondType.VIPBouns).Upgrade * info.GetLv(eDiamondType.VIPBouns);
    }
    public float GetAllShopProduceCostLow()
    {
        return GetDataByType(eDiamondType.AllShopProduceCostLow).Upgrade * info.GetLv(eDiamondType.AllShopProduceCostLow);
    }
    public float GetAllShopSellCostLow()
    {
        return GetDataByType(eDiamondType.AllShopSellCostLow).Upgrade * info.GetLv(eDiamondType.AllShopSellCostLow);
    }
    public float GetAllShopProfitUp()
    {
        return GetDataByType(eDiamondType.AllShopProfitUp).Upgrade * info.GetLv(eDiamondType.AllShopProfitUp);
    }
    public float GetTownProfitUp()
    {
        return GetDataByType(eDiamondType.TownProfitUp).Upgrade * info.GetLv(eDiamondType.TownProfitUp);
    }
    /// <summary>
    /// Linear search comparing the int DiamondType column; the first matching row wins.
    /// </summary>
    public DiamondShopData GetDataByType(eDiamondType t)
    {
        for (var i = 0; i < data.Count; i++)
        {
            if (data[i].DiamondType == (int)t)
            {
                return data[i];
            }
        }
        throw new Exception("No Such Type:" + t.ToString());
    }
}
