/*
 * One model-level version of a shop, whose open state and stored-goods display are set by
 * BaseShopCom.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSplitLevelShopCom : MonoBehaviour
{
    public List<GameObject> levelShops;
    public List<GameObject> storedGoods = new List<GameObject>();

    public void SetOpen(bool flag)
    {
        // Without levelShops the whole object is toggled; with them, only those objects are.
        if (levelShops == null || levelShops.Count == 0)
        {
            gameObject.SetActive(flag);
        }
        else
        {
            levelShops.ForEach(g => g.SetActive(flag));
        }
    }

    public void SetStoredGoodsEff(int index)
    {
        for (int i = 0; i < storedGoods.Count; i++)
        {
            // Shows items 0 through index: index 1 out of four shows two, and a negative index
            // hides all.
            storedGoods[i].SetActive(i <= index);
        }
    }
    public virtual void Init()
    {

    }
}
