using System.Collections.Generic;
using System.Numerics;

/// <summary>
/// One town at run time: its data, its save and the models of its shops, which wrap the same
/// ShopInfo objects the save holds.
/// </summary>
public class TownModel {
    private TownData data;
    private TownInfo info;
    private List<TrafficData> traffics;
    private List<ShopModel> shops = new List<ShopModel>();

    public TownModel(TownData d, TownInfo i, List<TrafficData> t) {
        data = d;
        info = i;
        traffics = t;
        foreach (ShopInfo s in info.shops) {
            ShopData shopData = Mgr.protoMgr.GetData().m_ShopData.Find(x => x.Id == s.shopId);
            shops.Add(new ShopModel(shopData.Clone(), s));
        }
    }

    public int GetId() {
        return info.id;
    }

    public string GetName() {
        return data.Name;
    }

    public string GetIconName() {
        return data.IconName;
    }

    public float GetProfitMulti() {
        return data.ProfitMulti;
    }

    public BigInteger GetUnlockCost() {
        return BigInteger.Parse(data.Cost);
    }

    public bool Unlocked() {
        return info.unlocked;
    }

    public int[] GetUnlockShops() {
        return data.UnlockShops;
    }

    public int GetXMin() {
        return data.XMin;
    }

    public int GetXMax() {
        return data.XMax;
    }

    public int GetZMin() {
        return data.ZMin;
    }

    public int GetZMax() {
        return data.ZMax;
    }

    public List<ShopModel> GetAllShops() {
        return shops;
    }

    public ShopModel GetShopModelById(int id) {
        foreach (ShopModel s in shops) {
            if (s.GetId() == id) {
                return s;
            }
        }
        throw new System.Exception("Found no shop by id:" + id);
    }

    public int GetPersonLv() {
        return info.personLv;
    }

    public void SetPersonLv(int lv) {
        info.personLv = lv;
        EvtDispatcher.Trigger(Events.OnTownPersonNumChange, lv);
    }

    private TrafficData GetTraffic(int lv) {
        return traffics.Find(t => t.Level == lv);
    }

    /// <summary>
    /// People coming per minute at the current traffic level.
    /// </summary>
    public int GetCurrentPersonNum() {
        return GetTraffic(info.personLv).Ppm;
    }

    /// <summary>
    /// The most people in town at the current traffic level.
    /// </summary>
    public int GetMaxPersonNum() {
        return GetTraffic(info.personLv).TownNum;
    }

    /// <summary>
    /// The price of the next traffic level, or -1 at the top one.
    /// </summary>
    public BigInteger GetCurrentPersonCost() {
        TrafficData next = GetTraffic(info.personLv + 1);
        if (next == null) {
            return -1;
        }
        return BigInteger.Parse(next.Price);
    }

    /// <summary>
    /// A sale's profit with the town's bonus.
    /// </summary>
    public BigInteger GetShopProfitById(int id) {
        return NumberUtils.Mutifloat(GetShopModelById(id).GetCurrentProfit(), GetProfitMulti());
    }

    /// <summary>
    /// What the open shops earn a minute when their sellers never rest.
    /// </summary>
    public BigInteger GetCurrentProfitPreMin() {
        BigInteger sum = 0;
        foreach (ShopModel s in shops) {
            if (!s.IsOpen()) {
                continue;
            }
            float perMin = 60f / s.GetCurrentSellSec(0);
            if (s.GetSellerNum() == 2) {
                perMin += 60f / s.GetCurrentSellSec(1);
            }
            sum += NumberUtils.Mutifloat(GetShopProfitById(s.GetId()), perMin);
        }
        return sum;
    }

    public float GetCurrentProduceSecByShopId(int id) {
        return GetShopModelById(id).GetCurrentProduceSec();
    }

    public float GetCurrentSellSecByShopId(int shopId, int sellerId) {
        return GetShopModelById(shopId).GetCurrentSellSec(sellerId);
    }

    public float GetAverServeSec() {
        float sum = 0;
        int n = 0;
        foreach (ShopModel s in shops) {
            if (s.IsOpen()) {
                sum += s.GetCurrentSellSec(0);
                n++;
            }
        }
        return n == 0 ? 0 : sum / n;
    }
}
