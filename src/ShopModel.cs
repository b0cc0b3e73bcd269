/*
 * Wraps one shop's static config (ShopData) and the player's progress (ShopInfo), and turns levels
 * into derived numbers. GetProductLv maps the shop level to a product tier over the ascending
 * UnlockStoreLvl thresholds. That tier then indexes the per-tier arrays Products, MaxGoods,
 * MaxQueueNum and PFITUpMulti. Money is stored as integer strings and parsed into BigInteger, and
 * upgrade costs grow geometrically with the matching level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using UnityEngine;

public class ShopModel
{
  private readonly ShopData data;
  private readonly ShopInfo info;
  private eShopType shopType;
  /// <summary>
  /// queueNum is held only in this object, not in ShopInfo; it starts at 0 and changes only through
  /// SetCurrentQueueNum.
  /// </summary>
  private int queueNum;

  public ShopModel(ShopData s, ShopInfo i)
  {
    this.data = s;
    this.info = i;
    this.shopType = (eShopType) this.data.ShopType;
  }

  /// <summary>
  /// Reads data.ShopType each call, so it follows SetShopType rather than the cached shopType
  /// field.
  /// </summary>
  public eShopType GetEShopType() => (eShopType) this.GetShopType();

  /// <summary>
  /// Lower-cased enum name with a prefix, e.g. a type named Farm gives "ic_farm".
  /// </summary>
  public string GetIcon() => "ic_" + this.GetEShopType().ToString().ToLower();

  public string GetName() => Mgr.localizationMgr.GetStr(this.GetEShopType().ToString());

  public int GetCurrentQueueNum() => this.queueNum;

  public void SetCurrentQueueNum(int n) => this.queueNum = n;

  public int GetCurrentLv() => this.info.lv;

  /// <summary>
  /// BigInteger.Parse throws on empty, fractional or non-numeric UnlockCost.
  /// </summary>
  public BigInteger GetUnlockCostBigInt() => BigInteger.Parse(this.GetUnlockCost());

  public string GetUnlockCostStr() => CFramework.StringUtils.GetNumStr(this.GetUnlockCostBigInt());

  public bool IsOpen() => this.info.unlock;

  public void SetOpen(bool flag) => this.info.unlock = flag;

  /// <summary>
  /// Threshold at which the current tier unlocked, e.g. thresholds {1, 25, 50} at level 30 give
  /// tier 1 and return 25.
  /// </summary>
  public int GetLastProductShopLv()
  {
    int productLv = this.GetCurrentProductLv();
    return this.GetUnlockStoreLvl()[productLv];
  }

  /// <summary>
  /// Threshold of the tier after the current one, clamped to the last entry; with {1, 25, 50} at
  /// level 30 it returns 50.
  /// </summary>
  public int GetNextProductShopLv()
  {
    int lv = this.GetCurrentProductLv() + 1;
    return lv >= this.GetUnlockStoreLvl().Length ? this.GetUnlockStoreLvl()[this.GetUnlockStoreLvl().Length - 1] : this.GetUnlockStoreLvl()[lv];
  }

  public float GetNextMulti()
  {
    int lv = this.GetCurrentProductLv() + 1;
    return this.GetMultiAtProductLv(lv);
  }

  public float GetCurrentMulti()
  {
    int productLv = this.GetCurrentProductLv();
    return this.GetMultiAtProductLv(productLv);
  }

  public float GetMultiAtProductLv(int lv)
  {
    // The bound comes from UnlockStoreLvl, but the index goes into PFITUpMulti, so PFITUpMulti
    // needs at least as many entries; with 3 thresholds, lv 5 reads PFITUpMulti[2].
    return lv >= this.GetUnlockStoreLvl().Length ? this.GetPFITUpMulti()[this.GetUnlockStoreLvl().Length - 1] : this.GetPFITUpMulti()[lv];
  }

  public int GetMaxProfitLvl() => 1000;

  public int GetCurrentProductLv() => this.GetProductLv(this.GetCurrentLv());

  public int GetCurrentMaxGoodStore() => this.GetMaxGoodStore(this.GetCurrentLv());

  public int GetStock() => this.info.stock;

  /// <summary>
  /// Capacity changes only when lv crosses a threshold, since MaxGoods is indexed by tier.
  /// </summary>
  public int GetMaxGoodStore(int lv) => this.GetMaxGoods()[this.GetProductLv(lv)];

  /// <summary>
  /// UnlockStoreLvl must be ascending. This counts the entries up to lv and subtracts one, e.g. {1,
  /// 25, 50} gives lv=30 → 1 and lv=0 → -1. It throws when lv reaches the last entry, so that entry
  /// must lie above every reachable level.
  /// </summary>
  public int GetProductLv(int lv)
  {
    int productLv = -1;
    for (int index = 0; index < this.GetUnlockStoreLvl().Length; ++index)
    {
      if (this.GetUnlockStoreLvl()[index] <= lv)
        ++productLv;
      else
        return productLv;
    }
    throw new Exception("No unlock store lvl list found! id:" + lv.ToString());
  }

  /// <summary>
  /// True only when lv is exactly one of the unlock levels.
  /// </summary>
  public bool IsProductLv(int lv)
  {
    for (int index = 0; index < this.GetUnlockStoreLvl().Length; ++index)
    {
      if (this.GetUnlockStoreLvl()[index] == lv)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Linear search of the global ProductData for the current tier's product id; throws if the id is
  /// absent.
  /// </summary>
  public string GetCurrentProductIcon()
  {
    int productId = this.GetProducts()[this.GetCurrentProductLv()];
    List<ProductData> mProductData = Mgr.protoMgr.GetData().m_ProductData;
    for (int index = 0; index < mProductData.Count; ++index)
    {
      if (mProductData[index].Id == productId)
        return mProductData[index].Icon;
    }
    throw new Exception("Found no icon for this product ID:" + productId.ToString());
  }

  public string GetCurrentProductName()
  {
    // Plain Chinese is mapped so the reflection lookup below searches for a field named
    // ChineseSimplified.
    SystemLanguage systemLanguage = Application.systemLanguage;
    if (systemLanguage == SystemLanguage.Chinese)
      systemLanguage = SystemLanguage.ChineseSimplified;
    string languageField = systemLanguage.ToString();
    int productId = this.GetProducts()[this.GetCurrentProductLv()];
    List<ProductData> mProductData = Mgr.protoMgr.GetData().m_ProductData;
    for (int index = 0; index < mProductData.Count; ++index)
    {
      // Reads the public field named after the language, e.g. SystemLanguage.French looks up a
      // field French; if no such field exists it returns English.
      if (mProductData[index].Id == productId)
        return mProductData[index].GetType().GetField(languageField) == null ? mProductData[index].English : mProductData[index].GetType().GetField(languageField).GetValue(mProductData[index]).ToString();
    }
    throw new Exception("Found no icon for this product ID:" + productId.ToString());
  }

  /// <summary>
  /// Counts StoreModelLvl thresholds at or below the current level, minus one. Below the first
  /// threshold it returns -1, and unlike GetProductLv it returns the last index instead of throwing
  /// at the top.
  /// </summary>
  public int GetCurrentShopModelLv()
  {
    int shopModelLv = -1;
    for (int index = 0; index < this.GetStoreModelLvl().Length; ++index)
    {
      if (this.GetStoreModelLvl()[index] <= this.GetCurrentLv())
        ++shopModelLv;
      else
        break;
    }
    return shopModelLv;
  }

  public BigInteger GetCurrentProfit() => this.GetProfit(this.GetCurrentLv());

  public int GetCurrentMaxQueueNum() => this.GetMaxQueueNum()[this.GetCurrentProductLv()];

  /// <summary>
  /// Profit is the product of PFITUpMulti[0..tier] times (PFIT + lv × PFITUp), and the float term
  /// is truncated. E.g. PFIT "10", PFITUp "2", multipliers {1, 2, 3}, tier 1, lv 30 give 1×2 × (10
  /// + 60) = 140.
  /// </summary>
  public BigInteger GetProfit(int lv)
  {
    int productLv = this.GetProductLv(lv);
    BigInteger multi = 1;
    for (int index = 0; index < this.GetPFITUpMulti().Length; ++index)
    {
      if (productLv >= index)
        multi *= new BigInteger(this.GetPFITUpMulti()[index]);
    }
    // PFITUp parses with the invariant culture, so '.' is its decimal point; PFIT must be an
    // integer string.
    return multi * (BigInteger.Parse(this.GetPFIT()) + new BigInteger(lv * float.Parse(this.GetPFITUp(), CultureInfo.InvariantCulture)));
  }

  public int GetSellerLv(int id) => this.info.sellEmployeeLvs[id];

  public int GetSellerNum() => this.info.sellEmployeeNum;

  public float GetCurrentSellSec(int sellerId)
  {
    // A seller id past the level array gets the base SPersonSec, the same value as level 0.
    return this.info.sellEmployeeLvs.Length <= sellerId ? this.data.SPersonSec : this.GetSellSec(this.info.sellEmployeeLvs[sellerId]);
  }

  /// <summary>
  /// The time falls toward SPersonSec − 100·SPersonSecUp as 1 − 0.97^lv nears 1. E.g. base 5, up
  /// 0.01, lv 10: 1 − 0.97^10 ≈ 0.263, so about 4.74 s.
  /// </summary>
  public float GetSellSec(int lv) => this.data.SPersonSec - this.data.SPersonSecUp * 100f * (1f - Mathf.Pow(0.97f, lv));

  public float GetCurrentProduceSec() => this.GetProduceSec(this.info.produceSpeedLv);

  /// <summary>
  /// Same curve as GetSellSec, using PProduceSec and PProduceSecUp.
  /// </summary>
  public float GetProduceSec(int lv)
  {
    return this.data.PProduceSec - this.data.PProduceSecUp * 100f * (1f - Mathf.Pow(0.97f, lv));
  }

  /// <summary>
  /// Cost is SPersonUpCoin × SPersonUpPow^lv. While the power is finite as a float, it goes through
  /// NumberUtils.Mutifloat; once it overflows to infinity, NumberUtils.PowBigInt computes it
  /// instead, multiplied as BigInteger.
  /// </summary>
  public BigInteger GetNextSellLvCost(int sellerId)
  {
    int sellEmployeeLv = this.info.sellEmployeeLvs[sellerId];
    return Mathf.Pow(this.GetSPersonUpPow(), sellEmployeeLv) != float.PositiveInfinity ? NumberUtils.Mutifloat(BigInteger.Parse(this.GetSPersonUpCoin()), Mathf.Pow(this.GetSPersonUpPow(), sellEmployeeLv)) : BigInteger.Parse(this.GetSPersonUpCoin()) * NumberUtils.PowBigInt(this.GetSPersonUpPow(), sellEmployeeLv);
  }

  /// <summary>
  /// Same two-path pattern, keyed on the shop level with PFITUpCoin and PFITUpPow.
  /// </summary>
  public BigInteger GetNextProfitLvCost()
  {
    int currentLv = this.GetCurrentLv();
    return Mathf.Pow(this.GetPFITUpPow(), currentLv) != float.PositiveInfinity ? NumberUtils.Mutifloat(BigInteger.Parse(this.GetPFITUpCoin()), Mathf.Pow(this.GetPFITUpPow(), currentLv)) : BigInteger.Parse(this.GetPFITUpCoin()) * NumberUtils.PowBigInt(this.GetPFITUpPow(), currentLv);
  }

  /// <summary>
  /// One entry per id in Products order; List.Find yields null for an id with no ProductData.
  /// </summary>
  public List<ProductData> GetProductDatas()
  {
    List<ProductData> productDatas = new List<ProductData>();
    int[] products = this.GetProducts();
    int index = 0;
    while (index < products.Length)
    {
      productDatas.Add(Mgr.protoMgr.GetData().m_ProductData.Find(p => p.Id == products[index]));
      index++;
    }
    return productDatas;
  }

  public int GetProduceSpdLv() => this.info.produceSpeedLv;

  /// <summary>
  /// Same two-path pattern, keyed on produceSpeedLv with PCDUpCoin and PCDUpPow.
  /// </summary>
  public BigInteger GetNextProduceLvCost()
  {
    int produceSpeedLv = this.info.produceSpeedLv;
    return Mathf.Pow(this.GetPCDUpPow(), produceSpeedLv) != float.PositiveInfinity ? NumberUtils.Mutifloat(BigInteger.Parse(this.GetPCDUpCoin()), Mathf.Pow(this.GetPCDUpPow(), produceSpeedLv)) : BigInteger.Parse(this.GetPCDUpCoin()) * NumberUtils.PowBigInt(this.GetPCDUpPow(), produceSpeedLv);
  }

  public BigInteger GetNextSellerPrice()
  {
    // With one seller this reads entry 0; sellEmployeeNum of 0 makes the index -1 and throws.
    return BigInteger.Parse(this.GetSpUnlockCoin()[this.info.sellEmployeeNum - 1]);
  }

  /// <summary>
  /// Splits the fill ratio into three bands: under 1/3 gives 0, under 2/3 gives 1, otherwise 2.
  /// E.g. 5 of 9 gives 1.67, so 1; over-full stock still clamps to 2.
  /// </summary>
  public int GetStockLv(int stock, int maxStock)
  {
    return Mathf.Clamp((int) ((float) stock / (float) maxStock * 3f), 0, 2);
  }

  /// <summary>
  /// Config-only constructor: info stays null, so members reading level, stock, sellers or unlock
  /// state fail on an instance built this way.
  /// </summary>
  public ShopModel(ShopData d) => this.data = d;

  public int GetId() => this.data.Id;

  /// <summary>
  /// Setters write into the ShopData instance given to the constructor, which must be a reference
  /// type since the field is readonly.
  /// </summary>
  public void SetId(int id) => this.data.Id = id;

  public int GetMaxSellLv() => this.data.SMaxLv;

  public int GetMaxProduceLv() => this.data.PMaxLv;

  public int GetShopType() => this.data.ShopType;

  public void SetShopType(int shoptype) => this.data.ShopType = shoptype;

  public string GetUnlockCost() => this.data.UnlockCost;

  public void SetUnlockCost(string unlockcost) => this.data.UnlockCost = unlockcost;

  public int GetInitSNum() => this.data.InitSNum;

  public void SetInitSNum(int initsnum) => this.data.InitSNum = initsnum;

  public int GetMaxSNum() => this.data.MaxSNum;

  public void SetMaxSNum(int maxsnum) => this.data.MaxSNum = maxsnum;

  public int[] GetProducts() => this.data.Products;

  public void SetProducts(int[] products) => this.data.Products = products;

  public int[] GetUnlockStoreLvl() => this.data.UnlockStoreLvl;

  public void SetUnlockStoreLvl(int[] unlockstorelvl) => this.data.UnlockStoreLvl = unlockstorelvl;

  public int[] GetStoreModelLvl() => this.data.StoreModelLvl;

  public void SetStoreModelLvl(int[] storemodellvl) => this.data.StoreModelLvl = storemodellvl;

  public float GetPProduceSec() => this.data.PProduceSec;

  public void SetPProduceSec(float pproducesec) => this.data.PProduceSec = pproducesec;

  public float GetPProduceSecUp() => this.data.PProduceSecUp;

  public void SetPProduceSecUp(float pproducesecup) => this.data.PProduceSecUp = pproducesecup;

  public string GetPCDUpCoin() => this.data.PCDUpCoin;

  public void SetPCDUpCoin(string pcdupcoin) => this.data.PCDUpCoin = pcdupcoin;

  public float GetPCDUpPow() => this.data.PCDUpPow;

  public void SetPCDUpPow(float pcduppow) => this.data.PCDUpPow = pcduppow;

  public string GetPFIT() => this.data.PFIT;

  public void SetPFIT(string pfit) => this.data.PFIT = pfit;

  public string GetPFITUp() => this.data.PFITUp;

  public void SetPFITUp(string pfitup) => this.data.PFITUp = pfitup;

  public string GetPFITUpCoin() => this.data.PFITUpCoin;

  public void SetPFITUpCoin(string pfitupcoin) => this.data.PFITUpCoin = pfitupcoin;

  public float GetPFITUpPow() => this.data.PFITUpPow;

  public void SetPFITUpPow(float pfituppow) => this.data.PFITUpPow = pfituppow;

  public int[] GetPFITUpMulti() => this.data.PFITUpMulti;

  public void SetPFITUpMulti(int[] pfitupmulti) => this.data.PFITUpMulti = pfitupmulti;

  public float GetSPersonSec() => this.data.SPersonSec;

  public void SetSPersonSec(float spersonsec) => this.data.SPersonSec = spersonsec;

  public float GetSPersonSecUp() => this.data.SPersonSecUp;

  public void SetSPersonSecUp(float spersonsecup) => this.data.SPersonSecUp = spersonsecup;

  public string GetSPersonUpCoin() => this.data.SPersonUpCoin;

  public void SetSPersonUpCoin(string spersonupcoin) => this.data.SPersonUpCoin = spersonupcoin;

  public float GetSPersonUpPow() => this.data.SPersonUpPow;

  public void SetSPersonUpPow(float spersonuppow) => this.data.SPersonUpPow = spersonuppow;

  public string[] GetSpUnlockCoin() => this.data.SpUnlockCoin;

  public void SetSpUnlockCoin(string[] spunlockcoin) => this.data.SpUnlockCoin = spunlockcoin;

  public int[] GetMaxQueueNum() => this.data.MaxQueueNum;

  public void SetMaxQueueNum(int[] maxqueuenum) => this.data.MaxQueueNum = maxqueuenum;

  public int[] GetMaxGoods() => this.data.MaxGoods;

  public void SetMaxGoods(int[] maxgoods) => this.data.MaxGoods = maxgoods;

  private static List<ProductData> products = new List<ProductData>();
}
