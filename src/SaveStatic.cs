/*
 * Static facade over Mgr.saveMgr and the current town model, used for saved player state and for
 * derived economy values. Flags and settings kept in their own save objects (gift packs,
 * tutorials, ads, free diamonds) are loaded, changed and written back with Save. PlayerInfo fields
 * are written straight onto the object that GetPlayerInfo returns, with no Save call here. Derived
 * numbers such as profit, costs and speeds combine the town model's base values with diamond-shop
 * percentages and the double-reward multiplier. Coin, diamond, shop-unlock, scholar and no-ad
 * changes are announced through EvtDispatcher.
 */
using System;
using CFramework;
using System.Numerics;
using System.Collections.Generic;
using UnityEngine;

public class SaveStatic 
{
    static public NoADInfo GetNoADInfo()
    {
        return Mgr.saveMgr.GetNoADInfo();
    }

    static public GiftPackageInfo GetGiftInfo()
    {
        return Mgr.saveMgr.Load<GiftPackageInfo>();
    }

    static public SignupTutorialInfo GetSignupTutorialInfo()
    {
        return Mgr.saveMgr.Load<SignupTutorialInfo>();
    }

    /// <summary>
    /// Follows the load, modify, Save pattern. Without the Save call the purchase would exist only
    /// on the loaded object.
    /// </summary>
    static public void BuyGiftPacket(int id)
    {
        GiftPackageInfo info = GetGiftInfo();
        info.BuyPacket(id);
        Mgr.saveMgr.Save(info);
    }

    static public bool HasBoughtNoAd()
    {
        return GetNoADInfo().hasBought;
    }

    static public bool HasShownSignupTutorial()
    {
        return GetSignupTutorialInfo().hasShownTutorial;
    }
    /// <summary>
    /// True as soon as more than one shop is open; with 0 or 1 open shops it falls back to the
    /// tutorial flag. For example, 2 open shops gives true even if the tutorial has never been
    /// shown.
    /// </summary>
    static public bool CanShowSignup()
    {
        if(GetOpenShopNum() > 1)
        {
            return true;
        }

        return HasShownSignupTutorial();
    }

    static public void SetHasShownSignupTutorial(bool hasShownSignup)
    {
        var info = GetSignupTutorialInfo();
        info.hasShownTutorial = hasShownSignup;
        Mgr.saveMgr.Save(info);
    }

    static public bool HasBoughtGiftPack(int id)
    {
        return GetGiftInfo().HasBoughtPacket(id);
    }

    static public bool HasShownGiftPackIcon(int id)
    {
        return GetGiftInfo().HasShownGiftPack(id);
    }

    static public DateTime GetGiftPackShownTime(int id)
    {
        return GetGiftInfo().GetGiftPackShownTime(id);
    }

    static public void ShowGiftPacketIcon(int id)
    {
        GiftPackageInfo info = GetGiftInfo();
        info.ShowGiftPackIcon(id);
        Mgr.saveMgr.Save(info);
    }

    static public PayInfo GetPayInfo()
    {
        return Mgr.saveMgr.GetPayInfo();
    }

    static public TownModel GetCurrentTownModel()
    {
        return Mgr.saveMgr.GetCurrentTownModel();
    }

    static public List<TownModel> GetAllTownModels()
    {
        return Mgr.saveMgr.GetAllTownModels();
    }

    /// <summary>
    /// Adds the transaction to the PayInfo returned by saveMgr; no Save is called here.
    /// </summary>
    static public void SaveTransication(string id,string itemId)
    {
        GetPayInfo().AddTransaction(id, itemId);
    }

    static public List<TransactionInfo> GetAllTransactions()
    {
        return GetPayInfo().transactions;
    }

    /// <summary>
    /// Linear scan over all town models by GetId. It throws rather than returning null when the id
    /// is absent.
    /// </summary>
    static public TownModel GetTownById(int id)
    {
        List<TownModel> ts = GetAllTownModels();

        for (int i = 0; i < ts.Count; i++)
        {
            if(ts[i].GetId() == id)
            {
                return ts[i];
            }
        }

        throw new Exception("Cant find town data by Id:" + id);
    }

    static PlayerInfo GetPlayerInfo()
    {
        return Mgr.saveMgr.GetPlayer();
    }
    static DiamondShopInfo GetDiamondShopInfo()
    {
        return Mgr.saveMgr.GetDiamondShop();
    }

    static public DiamondShopModel GetDiamondModel()
    {
        return Mgr.saveMgr.GetDiamondModel();
    }

    static public bool HasGotGem()
    {
        return GetPlayerInfo().hasGet40Gem;
    }
    static public bool HasShowShipTutorial()
    {
        return GetPlayerInfo().hasShowShipTutorial;
    }

    /// <summary>
    /// Wraps GetUnlockShops in a new List&lt;int&gt; only to use Contains for the membership test.
    /// </summary>
    static public bool CurrentTownCanUnlockShop(int id)
    {
        List<int> shopIds = new List<int>(GetCurrentTownModel().GetUnlockShops());

        return shopIds.Contains(id);
    }

    static public int GetCurrentTownXmin()
    {
        return GetCurrentTownModel().GetXMin();
    }
    static public int GetCurrentTownXmax()
    {
        return GetCurrentTownModel().GetXMax();
    }
    static public int GetCurrentTownZmin()
    {
        return GetCurrentTownModel().GetZMin();
    }
    static public int GetCurrentTownZmax()
    {
        return GetCurrentTownModel().GetZMax();
    }
    static public bool HasShowNewTutorial()
    {
        return GetPlayerInfo().hasShowNewTutorial;
    }
    static public bool HasShowUnlockShopTutorial()
    {
        return GetPlayerInfo().hasShowUnlockShopTutorial;
    }
    static public bool HasShowUnlockTownTutorial()
    {
        return GetPlayerInfo().hasShowUnlockTownTutorial;
    }
    static public bool HasShowStockNotEnoughTutorial()
    {
        return GetPlayerInfo().hasShowStockNotEnoughTutorial;
    }

    /// <summary>
    /// This and the setters below assign fields on the PlayerInfo object directly and do not call
    /// Save themselves.
    /// </summary>
    static public void SetShowShipTutorial(bool flag)
    {
        GetPlayerInfo().hasShowShipTutorial = flag;
    }
    static public void SetShowNewTutorial(bool flag)
    {
        GetPlayerInfo().hasShowNewTutorial = flag;
    }
    static public void SetShowUnlockShopTutorial(bool flag)
    {
        GetPlayerInfo().hasShowUnlockShopTutorial = flag;
    }
    static public void SetShowUnlockTownTutorial(bool flag)
    {
        GetPlayerInfo().hasShowUnlockTownTutorial = flag;
    }
    static public void SetShowStockNotEnoughTutorial(bool flag)
    {
        GetPlayerInfo().hasShowStockNotEnoughTutorial = flag;
    }

    static public void SetGotGem(bool flag)
    {
        GetPlayerInfo().hasGet40Gem = flag;
    }
    static public float GetCoinFromVIPNum()
    {
        return GetPlayerInfo().getCoinFromVIPNum;
    }
    static public void SetCoinFromVIPNum(float n)
    {
        GetPlayerInfo().getCoinFromVIPNum = n;
    }

    /// <summary>
    /// When no time is stored, the current time is written first. That first call returns about
    /// "now", and later calls return the same stored value.
    /// </summary>
    static public DateTime GetNextShowChestTime()
    {
        if(string.IsNullOrEmpty(GetPlayerInfo().nextShowChestTime))
        {
            GetPlayerInfo().nextShowChestTime = TimeUtils.GetDateTimeStr(DateTime.Now);

        }

        return TimeUtils.GetDateTime(GetPlayerInfo().nextShowChestTime);
    }
    static public void SetNextShowChestTime(DateTime t)
    {
        GetPlayerInfo().nextShowChestTime = TimeUtils.GetDateTimeStr(t);
    }

    /// <summary>
    /// Returns 0 in three cases: no-ad has not been bought, no time is stored, or the stored time
    /// has passed. Otherwise it returns the seconds left, e.g. a stored time 90 s ahead gives 90.
    /// </summary>
    static public float GetRemainReceive40GemSec()
    {
        if(!HasBoughtNoAd())
        {
            return 0;
        }

        if(string.IsNullOrEmpty(GetPlayerInfo().receive40GemsTime))
        {
            return 0;
        }

        DateTime time = TimeUtils.GetDateTime(GetPlayerInfo().receive40GemsTime);

        if(time < DateTime.Now)
        {
            return 0;
        }
        return (float)time.Subtract(DateTime.Now).TotalSeconds;
    }

    /// <summary>
    /// Counts the shops in the current town whose IsOpen is true. GetAllShopModels is evaluated
    /// again on each pass and each check.
    /// </summary>
    static public int GetOpenShopNum()
    {
        int n = 0;

        for (int i = 0; i < GetAllShopModels().Count; i++)
        {
            if(GetAllShopModels()[i].IsOpen())
            {
                n += 1;
            }
        }
        return n;
    }

    /// <summary>
    /// Returns sales per minute: 60 divided by each seller's seconds per sale. A second seller is
    /// counted only when the seller count is exactly 2. Example: seller 0 at 3 s gives 20, seller 1
    /// at 4 s adds 15, for 35.
    /// </summary>
    static public float GetSellSpdByShopId(int id)
    {
        int sellerN = GetShopSellerNum(id);
        float spd = 60f / GetCurrentSellSecByShopId(id, 0);

        if (sellerN == 2)
        {
            spd += 60f / GetCurrentSellSecByShopId(id, 1);
        }

        return spd;
    }
    /// <summary>
    /// Same pattern as the 40-gem timer, without the no-ad check: 0 when unset or past, otherwise
    /// the seconds left. IsRemainDoubleReward is true exactly when this is positive.
    /// </summary>
    static public float GetRemainDoubleRewardSec()
    {
        if (string.IsNullOrEmpty(GetPlayerInfo().stopDoubleRewardTime))
        {
            return 0;
        }

        DateTime time = TimeUtils.GetDateTime(GetPlayerInfo().stopDoubleRewardTime);

        if (time < DateTime.Now)
        {
            return 0;
        }
        return (float)time.Subtract(DateTime.Now).TotalSeconds;
    }

    static public bool IsRemainDoubleReward()
    {
        return GetRemainDoubleRewardSec() > 0;
    }
    static public int GetWatchedVideoNum()
    {
        return GetPlayerInfo().sumWatchedVideoNum;
    }
    static public void SetStopDoubleRewardTime(DateTime time)
    {
        GetPlayerInfo().stopDoubleRewardTime = TimeUtils.GetDateTimeStr(time);
    }

    static public void SetReceive40GemTime(DateTime time)
    {
        GetPlayerInfo().receive40GemsTime = TimeUtils.GetDateTimeStr(time);
    }

    static public void SetWatchedVideoNum(int num)
    {
        GetPlayerInfo().sumWatchedVideoNum = num;
    }

    /// <summary>
    /// Both variants delegate to PlayerInfo; they differ only in which PlayerInfo method they call.
    /// </summary>
    static public void SetCurrentTownIdAndUnlock(int id)
    {
        Mgr.saveMgr.GetPlayer().SetCurrentTownId(id);
    }
    static public void SetCurrentTownIdAndUnlockWithoutEvent(int id)
    {
        Mgr.saveMgr.GetPlayer().SetCurrentTownIdWithoutEvent(id);
    }

    /// <summary>
    /// Goes through SetCoin so the coin-change event still fires with the old and new amounts.
    /// </summary>
    static public void ResetPlayerCoin()
    {
        SetCoin(20000);
    }
    /// <summary>
    /// The old balance is parsed from the stored decimal string before it is overwritten, so the
    /// event receives old and new values. BigInteger.Parse throws if the stored string is not a
    /// valid integer.
    /// </summary>
    static public void SetCoin(BigInteger num)
    {
        PlayerInfo p = GetPlayerInfo();
        BigInteger curCoin = BigInteger.Parse(p.coin);
        p.coin = num.ToString();
        EvtDispatcher.Trigger(Events.OnCoinChange, curCoin, num);
    }

    /// <summary>
    /// Every shop entry in the current town whose shopId matches is marked unlocked. The event
    /// fires even if no entry matched.
    /// </summary>
    static public void UnlockShop(int id)
    {
        TownInfo townInfo = GetPlayerInfo().GetCurrentTownInfo();

        for (int i = 0; i < townInfo.shops.Length; i++)
        {
            if(townInfo.shops[i].shopId == id)
            {
                townInfo.shops[i].unlock = true;
            }
        }
        EvtDispatcher.Trigger(Events.OnUnlockShop, id);
    }

    static public BigInteger GetCoin()
    {
        return BigInteger.Parse(GetPlayerInfo().coin);
    }

    /// <summary>
    /// Base profit is scaled with the factor 1 + GetDiamondProfitAdd() and then doubled while
    /// double-reward time remains. For example, an add of 0.2 gives a factor of 1.2, so the overall
    /// result is 2.4 times base while doubled.
    /// </summary>
    static public BigInteger GetShopProfitById(int id)
    {
        int doubleMultiplier = IsRemainDoubleReward() ? 2 : 1;
        return NumberUtils.Mutifloat(GetCurrentTownModel().GetShopProfitById(id), GetDiamondProfitAdd() + 1) * new BigInteger(doubleMultiplier);
    }

    static public float GetIncreasePrecent(eDiamondType t, int lv)
    {
        return GetDiamondModel().GetIncreasePrecent(t, lv);
    }

    static public float GetCurrentTownProfitPlus()
    {
        return GetDiamondModel().GetTownProfitUp();
    }
    static public string GetCoinTxt()
    {
        return StringUtils.GetNumStr(GetCoin());
    }

    static public long GetDiamond()
    {
        return GetPlayerInfo().diamond;
    }

    /// <summary>
    /// Order: the event is triggered, then the flag is written, then AutoSave runs. SetNoAD below
    /// follows the same order.
    /// </summary>
    static public void SetScholar(bool flag)
    {
        EvtDispatcher.Trigger(Events.OnBuyScholar, flag);
        GetPlayerInfo().hasScholar = flag;
        Mgr.saveMgr.AutoSave();
    }

    static public void SetNoAD(bool flag)
    {
        EvtDispatcher.Trigger(Events.OnBuyNoAD, flag);
        GetNoADInfo().hasBought = flag;
        Mgr.saveMgr.AutoSave();
    }

    /// <summary>
    /// Maps the shop's type to its CostLow diamond type and reads that percentage. Gem shops share
    /// the Stope entry, and an unmapped type throws.
    /// </summary>
    static public float GetShopDiscount(int shopId)
    {
        eDiamondType eType = GetCostLowTypeByShopType(GetCurrentTownModel().GetShopModelById(shopId).GetEShopType());

        return GetDiamondModel().GetCostLowPercent(eType);
    }

    /// <summary>
    /// Same lookup using the SpdUp diamond types; GetCurrentProduceSecByShopId uses the result to
    /// shorten production time.
    /// </summary>
    static public float GetDiamondShopProduceReduceById(int shopId)
    {
        eDiamondType eType = GetProduceTimeReduceByShopType(GetCurrentTownModel().GetShopModelById(shopId).GetEShopType());

        return GetDiamondModel().GetSpdUpPercent(eType);
    }

    static public float GetDiamondShopAllSellReduce()
    {
        return GetDiamondModel().GetAllShopSellSpdUpPercent();
    }


    static public int GetCurrentPersonNum()
    {
        return GetCurrentTownModel().GetCurrentPersonNum();
    }

    /// <summary>
    /// Sums queue lengths over open shops only, so people queued at closed shops are not counted.
    /// </summary>
    static public int GetCurrentPersonInQueue()
    {
        int num = 0;

        for (int i = 0; i < GetAllShopModels().Count; i++)
        {
            if(GetAllShopModels()[i].IsOpen())
            {
                num += GetAllShopModels()[i].GetCurrentQueueNum();
            }
            
        }

        return num;
    }

    static public int GetMaxPersonInTown()
    {
        return GetCurrentTownModel().GetMaxPersonNum();
    }

    static public void SetPersonLv(int lv)
    {
        GetCurrentTownModel().SetPersonLv(lv);
    }

    static public float GetAverServeSec()
    {
        return GetCurrentTownModel().GetAverServeSec();
    }

    /// <summary>
    /// Sums GetSellSpdByShopId over open shops, giving people served per minute across the town.
    /// </summary>
    static public float GetServePersonNumPermin()
    {
        List<ShopModel> shopModels = GetCurrentTownModel().GetAllShops();
        float num = 0;
        for (int i = 0; i < shopModels.Count; i++)
        {
            if (shopModels[i].IsOpen())
            {
                num += GetSellSpdByShopId(shopModels[i].GetId());
            }
        }

        return num;
    }

    static public int GetPersonLv()
    {
        return GetCurrentTownModel().GetPersonLv();
    }

    /// <summary>
    /// Base cost is scaled by 1 - discount. For example, a discount of 0.1 scales the cost by 0.9.
    /// </summary>
    static public BigInteger GetCurrentShopUpgradeCost(int shopId)
    {
        float discount = GetShopDiscount(shopId);
        BigInteger baseCost = GetShopModelById(shopId).GetNextProfitLvCost();
        return NumberUtils.Mutifloat(baseCost,1-discount);
    }

    static public BigInteger GetCurrentPersonCost()
    {
        BigInteger baseCost = GetCurrentTownModel().GetCurrentPersonCost();
        return baseCost;
    }

    static public List<ShopModel> GetAllShopModels()
    {
        return GetCurrentTownModel().GetAllShops();
    }

    /// <summary>
    /// Despite the name, this selects shops by IsOpen, the same test GetOpenShopNum uses.
    /// </summary>
    static public List<ShopModel> GetUnlockedShopModels()
    {
        List<ShopModel> models = GetAllShopModels();
        List<ShopModel> unlockedModels = new List<ShopModel>();
        for (int i = 0; i < models.Count; i++)
        {
            if(models[i].IsOpen())
            {
                unlockedModels.Add(models[i]);
            }
        }

        return unlockedModels;
    }

    /// <summary>
    /// Profit per sale scaled by sales per minute. Since GetShopProfitById already includes diamond
    /// and double-reward bonuses, so does this result.
    /// </summary>
    static public BigInteger GetCurrentShopProfitPerminById(int id)
    {
        return NumberUtils.Mutifloat(GetShopProfitById(id),GetSellSpdByShopId(id));
    }

    /// <summary>
    /// Applies the same 1 + diamond add and double multiplier as GetShopProfitById, but to the
    /// town's total per-minute profit.
    /// </summary>
    static public BigInteger GetCurrentProfitPreMin()
    {
        int doubleMultiplier = IsRemainDoubleReward() ? 2 : 1;

        return NumberUtils.Mutifloat(GetCurrentTownModel().GetCurrentProfitPreMin(),1 + GetDiamondProfitAdd()) * doubleMultiplier;
    }

    /// <summary>
    /// Adds the all-shop profit bonus to the town profit bonus; both come from the diamond model.
    /// </summary>
    static public float GetDiamondProfitAdd()
    {
        return GetVIPShopProfitAdd() + GetCurrentTownProfitPlus();
    }

    static public ShopModel GetShopModelById(int id)
    {
        return GetCurrentTownModel().GetShopModelById(id);
    }

    /// <summary>
    /// The produce and sell upgrade discounts are town-wide diamond percentages, unlike
    /// GetCurrentShopUpgradeCost, which uses a per-shop-type discount.
    /// </summary>
    static public BigInteger GetProduceUpgradeCostByShopId(int id)
    {
        BigInteger baseCost = GetShopModelById(id).GetNextProduceLvCost();
        return  NumberUtils.Mutifloat(baseCost ,1 - GetProduceUpgradeCostDiscount()); 
    }

    static public BigInteger GetSellUpgradeCostByShopId(int id,int sellerId)
    {
        BigInteger baseCost = GetShopModelById(id).GetNextSellLvCost(sellerId);
        return NumberUtils.Mutifloat(baseCost , 1 - GetSellUpgradeCostDiscount()); 
    }

    /// <summary>
    /// Example: a base of 10 s with a 0.2 reduction gives 10 × 0.8 = 8 s.
    /// </summary>
    static public float GetCurrentProduceSecByShopId(int id)
    {
        float allReduce = GetDiamondShopProduceReduceById(id);
        return GetCurrentTownModel().GetCurrentProduceSecByShopId(id) * (1 - allReduce);
    }

    /// <summary>
    /// The sell reduction applies equally to every shop and seller. A reduction of 0.25 turns 4 s
    /// into 3 s, which raises GetSellSpdByShopId from 15 to 20 per minute.
    /// </summary>
    static public float GetCurrentSellSecByShopId(int shopId,int sellerId)
    {
        float allReduce = GetDiamondShopAllSellReduce();
        return GetCurrentTownModel().GetCurrentSellSecByShopId(shopId,sellerId) * (1 - allReduce);
    }

    static public float GetVIPHighPercentAdd()
    {
        return GetDiamondModel().GetVIPBounsUp();
    }

    static public float GetVIPShopProfitAdd()
    {
        return GetDiamondModel().GetAllShopProfitUp();
    }

    static public float GetSellUpgradeCostDiscount()
    {
        return GetDiamondModel().GetAllShopSellCostLow();
    }

    static public float GetProduceUpgradeCostDiscount()
    {
        return GetDiamondModel().GetAllShopProduceCostLow();
    }

    /// <summary>
    /// The value is converted to int and clamped to 0..int.MaxValue, so SetDiamond(-5) stores 0.
    /// The event carries the values before and after the change.
    /// </summary>
    static public void SetDiamond(long v)
    {
        var lastDiamond = GetPlayerInfo().diamond;
        GetPlayerInfo().diamond = Mathf.Clamp((int)v, 0, int.MaxValue);
        long newDiamond = GetPlayerInfo().diamond;
        EvtDispatcher.Trigger(Events.OnDiamondChange, lastDiamond, newDiamond);
	}

    static public int GetCurrentTownId()
    {
        return GetPlayerInfo().currentTownId;
    }
    /// <summary>
    /// Returns the towns array entry whose index equals currentTownId. It throws when the id is
    /// outside the array.
    /// </summary>
    static public TownInfo GetCurrentTownInfo()
    {
        int id = GetCurrentTownId();
        TownInfo[] towns = GetPlayerInfo().towns;
        for (int i = 0; i < towns.Length; i++)
        {
            if(id == i)
            {
                return towns[i];
            }
        }

        throw new Exception("Not Correct Town Id");
    }
    static public bool HasEnoughDiamond(int diamond)
    {
        return GetDiamond() >= diamond;
    }

    /// <summary>
    /// The int overload converts implicitly to BigInteger for the comparison.
    /// </summary>
    static public bool HasEnoughCoin(int coin)
    {
        return GetCoin() >= coin;
    }
    static public bool HasEnoughCoin(BigInteger coin)
    {
        return GetCoin() >= coin;
    }

    static public bool HasScholar()
    {
        return GetPlayerInfo().hasScholar;
    }

    /// <summary>
    /// Offline minutes are capped at 120, or 600 with scholar, then multiplied by 0.4 to give the
    /// factor applied to profit per minute. Example: 300 offline minutes gives 120 × 0.4 = 48
    /// without scholar, or 300 × 0.4 = 120 with it.
    /// </summary>
    static public BigInteger GetOfflineReward()
    {
        float mins = PlayerStatic.GetOfflineMins();
        float limitedMin = HasScholar() ? 600 : 120;
        mins = Mathf.Clamp(mins, 0, limitedMin) * 0.4f;
        return NumberUtils.Mutifloat(GetCurrentProfitPreMin(), mins);
    }

    /// <summary>
    /// The same cap expressed in seconds: 7200, or 36000 with scholar.
    /// </summary>
    static public int GetLimitedOfflineSec()
    {
        return (HasScholar() ? 600 : 120) * 60;
    }
    static public void SetShopSellLv(int lv, int sellId, int shopId)
    {
        GetPlayerInfo().SetShopSellLv(lv, sellId, shopId);
    }

    /// <summary>
    /// Returns 0 instead of indexing when sellId is not below the length of sellEmployeeLvs, e.g.
    /// asking for seller 1 when only one level is stored.
    /// </summary>
    static public int GetShopSellLv(int shopId, int sellId)
    {
        if (GetPlayerInfo().GetShopInfoById(shopId).sellEmployeeLvs.Length > sellId)
        {
            return GetPlayerInfo().GetShopInfoById(shopId).sellEmployeeLvs[sellId];
        }
        else
        {
            return 0;
        }
    }

    static public void SetShopLv(int lv, int shopId)
    {
        GetPlayerInfo().SetShopLv(lv, shopId);
    }

    static public int GetShopLv(int shopId)
    {
        return GetPlayerInfo().GetShopLv(shopId);
    }

    static public void SetShopProduceSpeedLv(int lv, int shopId)
    {
        GetPlayerInfo().SetShopProduceSpeedLv(lv, shopId);
    }
    static public int GetShopProduceSpeedLv(int shopId)
    {
        return GetPlayerInfo().GetShopProduceSpeedLv(shopId);
    }

    static public void SetShopSellerNum(int num,int shopId)
    {
        GetPlayerInfo().SetShopSellerNum(num, shopId);
    }
    static public int GetShopSellerNum(int shopId)
    {
        return GetPlayerInfo().GetShopSellerNum(shopId);
    }

    static public void SetTownInfo(TownInfo t)
    {
        GetPlayerInfo().SetTownInfo(t);
    }

    static public void SetCurrentTownInfo(TownInfo t)
    {
        GetPlayerInfo().SetCurrentTownInfo(t);
    }
    static public int GetShopStock(int shopId)
    {
        return GetPlayerInfo().GetShopStock(shopId);
    }

    static public void SetShopStock(int shopId,int num)
    {
        GetPlayerInfo().SetShopStock(shopId, num);
    }

    /// <summary>
    /// Writes the array directly, so sellerId must already be within sellEmployeeLvs; there is no
    /// length guard here, unlike GetShopSellLv.
    /// </summary>
    static public void SetSellLv(int shopId,int sellerId,int lv)
    {
        GetPlayerInfo().GetShopInfoById(shopId).sellEmployeeLvs[sellerId] = lv;
    }

    static public void SetProduceLv(int shopId, int lv)
    {
        GetPlayerInfo().GetShopInfoById(shopId).produceSpeedLv = lv;
    }
    /// <summary>
    /// Returns -1 when no time is stored or the stored time has passed, so callers can tell
    /// "available now" apart from a countdown. Otherwise it returns the seconds of the span from
    /// TimeUtils.GetTimeSub between now and the stored time.
    /// </summary>
    static public float GetSecToGetSignupReward()
    {
        if(string.IsNullOrEmpty(GetPlayerInfo().nextGetSignupTime) || TimeUtils.GetDateTime(GetPlayerInfo().nextGetSignupTime) < DateTime.Now)
        {
            return -1f;
        }
        return (float)TimeUtils.GetTimeSub(DateTime.Now, TimeUtils.GetDateTime(GetPlayerInfo().nextGetSignupTime)).TotalSeconds;
    }

    static public void SetSignupRewardAt(DateTime t)
    {
        string str = TimeUtils.GetDateTimeStr(t);
        GetPlayerInfo().nextGetSignupTime = str;
    }

    static public bool HasGetSignupReward()
    {
        return GetPlayerInfo().hasGetSignupReward;
    }

    static public void SetGetSignupReward(bool f)
    {
        GetPlayerInfo().hasGetSignupReward = f;
    }

    /// <summary>
    /// Scans a copy of the static ShopData rows and returns the Id of the first row whose ShopType
    /// equals the enum's integer value. It throws when none matches.
    /// </summary>
    static int GetShopIdByShopType(eShopType t)
    {
        List<ShopData> shopDatas = new List<ShopData>(Mgr.protoMgr.GetData().m_ShopData);

        for (int i = 0; i < shopDatas.Count; i++)
        {
            if(shopDatas[i].ShopType == (int)t)
            {
                return shopDatas[i].Id;
            }
        }

        throw new Exception("no found this shop type!" + t.ToString());
    }
    /// <summary>
    /// The CostLow and SpdUp entries for a shop resolve to the same shop id; any other diamond type
    /// returns -1.
    /// </summary>
    static public int GetShopIdByDiamondType(eDiamondType t)
    {
        switch (t)
        {
            case eDiamondType.BakeryCostLow:
            case eDiamondType.BakerySpdUp:
                return GetShopIdByShopType(eShopType.Bakery);
            case eDiamondType.WeaponCostLow:
            case eDiamondType.WeaponSpdUp:
                return GetShopIdByShopType(eShopType.Weapon);
            case eDiamondType.TavernCostLow:
            case eDiamondType.TavernSpdUp:
                return GetShopIdByShopType(eShopType.Tavern);
            case eDiamondType.ArmorCostLow:
            case eDiamondType.ArmorSpdUp:
                return GetShopIdByShopType(eShopType.Armor);
            case eDiamondType.FishCostLow:
            case eDiamondType.FishSpdUp:
                return GetShopIdByShopType(eShopType.Fish);
            case eDiamondType.StopeCostLow:
            case eDiamondType.StopeSpdUp:
                return GetShopIdByShopType(eShopType.Stope);
            case eDiamondType.JewelryCostLow:
            case eDiamondType.JewelrySpdUp:
                return GetShopIdByShopType(eShopType.Jewelry);
        }
        return -1;
    }
    /// <summary>
    /// Gem has no CostLow entry of its own and returns the Stope value; the same holds in
    /// GetProduceTimeReduceByShopType.
    /// </summary>
    static public eDiamondType GetCostLowTypeByShopType(eShopType t)
    {
        switch (t)
        {
            case eShopType.Bakery:
                return eDiamondType.BakeryCostLow;
            case eShopType.Weapon:
                return eDiamondType.WeaponCostLow;
            case eShopType.Tavern:
                return eDiamondType.TavernCostLow;
            case eShopType.Armor:
                return eDiamondType.ArmorCostLow;
            case eShopType.Fish:
                return eDiamondType.FishCostLow;
            case eShopType.Stope:
                return eDiamondType.StopeCostLow;
            case eShopType.Jewelry:
                return eDiamondType.JewelryCostLow;
            case eShopType.Gem:
                return eDiamondType.StopeCostLow;
        }

        throw new Exception("no found shoptype:" + t.ToString());
    }

    static eDiamondType GetProduceTimeReduceByShopType(eShopType t)
    {
        switch (t)
        {
            case eShopType.Bakery:
                return eDiamondType.BakerySpdUp;
            case eShopType.Weapon:
                return eDiamondType.WeaponSpdUp;
            case eShopType.Tavern:
                return eDiamondType.TavernSpdUp;
            case eShopType.Armor:
                return eDiamondType.ArmorSpdUp;
            case eShopType.Fish:
                return eDiamondType.FishSpdUp;
            case eShopType.Stope:
                return eDiamondType.StopeSpdUp;
            case eShopType.Jewelry:
                return eDiamondType.JewelrySpdUp;
            case eShopType.Gem:
                return eDiamondType.StopeSpdUp;
        }

        throw new Exception("no found shoptype:" + t.ToString());
    }

    static public int GetDiamondShopLv(eDiamondType type)
    {
        return Mgr.saveMgr.Load<DiamondShopInfo>().GetLv(type);
    }
    static public int GetDiamondShopAllLv()
    {
        return Mgr.saveMgr.Load<DiamondShopInfo>().GetAllLv();
    }

    /// <summary>
    /// This and SetFreeDiamondVideoTime load their save object, change one field and write it back
    /// with Save.
    /// </summary>
    static public void SetFreeDiamondVideoCount(int t)
    {
        DallorShopFreeDiamondInfo info = Mgr.saveMgr.Load<DallorShopFreeDiamondInfo>();
        info.lastVideoCount = t;
        Mgr.saveMgr.Save<DallorShopFreeDiamondInfo>(info);
    }
    static public int GetFreeDiamondVideoCount()
    {
        return Mgr.saveMgr.Load<DallorShopFreeDiamondInfo>().lastVideoCount;
    }

    static public void SetFreeDiamondVideoTime(DateTime dateTime)
    {
        DallorShopFreeDiamondInfo info = Mgr.saveMgr.Load<DallorShopFreeDiamondInfo>();
        info.lastClickVideoTime = TimeUtils.GetDateTimeStr(dateTime);
        Mgr.saveMgr.Save<DallorShopFreeDiamondInfo>(info);
    }

    /// <summary>
    /// An unset time returns DateTime.MinValue, so comparisons against it behave as if the last
    /// click was long ago.
    /// </summary>
    static public DateTime GetFreeDiamondVideoTime()
    {
        DallorShopFreeDiamondInfo info = Mgr.saveMgr.Load<DallorShopFreeDiamondInfo>();
        if (string.IsNullOrEmpty(info.lastClickVideoTime))
        {
            return DateTime.MinValue;
        }
        return TimeUtils.GetDateTime(info.lastClickVideoTime);
    }

    static public ADInfo GetADInfo()
    {
        return Mgr.saveMgr.Load<ADInfo>();
    }

    /// <summary>
    /// Event types without a stored counter return 1 instead of reading ADInfo.
    /// </summary>
    static public int GetADCount(eRewardVideoEventType t)
    {
        switch (t)
        {
            case eRewardVideoEventType.QuickProduceVideo:
                return GetADInfo().GetQuickProduceCount();
            case eRewardVideoEventType.QuickSellVideo:
                return GetADInfo().GetQuickSellCount();
            case eRewardVideoEventType.QuickCoinVideo:
                return GetADInfo().GetQuickCoinCount();
            case eRewardVideoEventType.MorePersonVideo:
                return GetADInfo().GetMorePersonCount();
            case eRewardVideoEventType.CatchThiefVideo:
                return GetADInfo().GetCatchThiefCount();
            default:
                return 1;
        }
    }

    /// <summary>
    /// For an unlisted type the info is saved back unchanged.
    /// </summary>
    static public void AddADCount(eRewardVideoEventType t)
    {
        ADInfo info = Mgr.saveMgr.Load<ADInfo>();

        switch (t)
        {
            case eRewardVideoEventType.QuickProduceVideo:
                info.AddQuickProduceCount();
                break;
            case eRewardVideoEventType.QuickSellVideo:
                info.AddQuickSellCount();
                break;
            case eRewardVideoEventType.QuickCoinVideo:
                info.AddQuickCoinCount();
                break;
            case eRewardVideoEventType.MorePersonVideo:
                info.AddMorePersonCount();
                break;
            case eRewardVideoEventType.CatchThiefVideo:
                info.AddCatchThiefCount();
                break;
            default:
                break;
        }
        Mgr.saveMgr.Save<ADInfo>(info);
    }

    static public FreeADSaveInfo GetFreeADSaveInfo()
    {
        return Mgr.saveMgr.Load<FreeADSaveInfo>();
    }

    static public void SetFreeThiefTime(int t)
    {
        FreeADSaveInfo info = GetFreeADSaveInfo();
        info.freeThiefTime = t;
        Mgr.saveMgr.Save<FreeADSaveInfo>(info);
    }
    static public void SetFreeQuickCoinTime(int t)
    {
        FreeADSaveInfo info = GetFreeADSaveInfo();
        info.freeQuickCoinTime = t;
        Mgr.saveMgr.Save<FreeADSaveInfo>(info);
    }

    static public int GetFreeThiefTime()
    {
        return Mgr.saveMgr.Load<FreeADSaveInfo>().freeThiefTime;
    }

    static public int GetFreeQuickCoinTime()
    {
        return Mgr.saveMgr.Load<FreeADSaveInfo>().freeQuickCoinTime;
    }

    /// <summary>
    /// Free uses are available while the stored counter is positive; zero or negative means none.
    /// </summary>
    static public bool CanFreeThief()
    {
        return GetFreeThiefTime() > 0;
    }

    static public bool CanFreeQuickCoin()
    {
        return GetFreeQuickCoinTime() > 0;
    }
} 
