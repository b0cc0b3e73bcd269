/*
 * Looks up static game data rows by id. The DataSources object is fetched from Mgr.protoMgr on
 * first access and cached for later calls.
 */
using System;
using UnityEngine;
using CFramework;
using System.Collections.Generic;
using System.Numerics;

public static class DicStatic
{
    static DataSources d;
    /// <summary>
    /// This is filled only while the cache is null, so any data fetched later is not seen until d
    /// is cleared.
    /// </summary>
    static DataSources data
    {
        get
        {
            if(d == null)
            {
                d = Mgr.protoMgr.GetData();
            }

            return d;
        }
    }
    static public TownData GetTownDataById(int id)
    {
        List<TownData> l = data.m_TownData;
        
        // Linear scan that returns the first row with a matching Id; if none matches, it throws
        // instead of returning null.
        for (int i = 0; i < l.Count; i++)
        {
            if(l[i].Id == id)
            {
                return l[i];
            }
        }

        throw new Exception("Found no town by id:" + id);
    }

    static public ProductData GetProductDataById(int id)
    {
        List<ProductData> l = data.m_ProductData;

        for (int i = 0; i < l.Count; i++)
        {
            if (l[i].Id == id)
            {
                return l[i];
            }
        }

        throw new Exception("Found no product by id:" + id);
    }

    static public List<DiamondShopData> GetAllDiamondShopData ()
    {
        // Returns a new list, so callers can add or remove entries without changing the cached
        // m_DiamondShopData.
        return new List<DiamondShopData>(data.m_DiamondShopData);
    }
}
