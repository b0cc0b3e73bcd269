/*
 * Exercises the save model and the static table data through SaveStatic and the managers. It
 * covers the table export loaded back as the game's proto data, and profit, production time and
 * upgrade cost as they follow the shop data and the diamond levels. It also covers the floor on
 * diamonds, the coin check, and the events fired by unlocking and upgrading. Results are read
 * through the same static accessors the game uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using UnityEngine;
using Xunit;

// The save model and static data (issue 4): jobs 23 and 25 and the economy rules through SaveStatic.
public class ModelTests : GameTest
{
    [Fact]
    public void TheTableExportLoadsBackIntoTheGame()
    {
        // A copy under the save folder comes first.
        string file = Path.Combine(saveDir, "Protos", "DataSources.bytes");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // PROTO_PATH is global, so the old value is kept to be put back at the end.
        string oldPath = CFramework.StaticProtoDataManager.PROTO_PATH;
        CFramework.StaticProtoDataManager.PROTO_PATH = file;
        TableExport.Main(new[] { Path.Combine(Application.projectRoot, "Assets", "Tables"), file });
        DataSources exported;
        using (var s = File.OpenRead(file))
        {
            exported = ProtoBuf.Serializer.Deserialize<DataSources>(s);
        }
        BootManagers();

        DataSources loaded = Mgr.protoMgr.GetData();
        Assert.Equal(exported.m_ShopData.Count, loaded.m_ShopData.Count);
        Assert.Equal(new[] { 0, 1 }, DicStatic.GetTownDataById(0).UnlockShops);
        Assert.Equal(exported.m_QuestData[2].Value, loaded.m_QuestData[2].Value);
        Assert.Equal(4, SaveStatic.GetAllTownModels().Count);
        CFramework.StaticProtoDataManager.PROTO_PATH = oldPath;
    }

    [Fact]
    public void ProfitSecondsAndCostsFollowTheDataAndTheDiamondLevels()
    {
        BootManagers();
        SaveStatic.SetShopLv(20, 0);
        ShopModel bakery = SaveStatic.GetShopModelById(0);
        ShopData data = Mgr.protoMgr.GetData().m_ShopData.Find(d => d.Id == 0);
        BigInteger profit = SaveStatic.GetShopProfitById(0);
        float produce = SaveStatic.GetCurrentProduceSecByShopId(0);
        BigInteger cost = SaveStatic.GetCurrentShopUpgradeCost(0);

        Assert.Equal(bakery.GetProfit(20), profit);
        Assert.Equal(data.PProduceSec, produce);
        // At level 20 with no diamond levels, the cost is PFITUpCoin passed with PFITUpPow raised
        // to 20.
        Assert.Equal(NumberUtils.Mutifloat(BigInteger.Parse(data.PFITUpCoin), Mathf.Pow(data.PFITUpPow, 20)), cost);

        // Level 2 in each of these three upgrades must raise the profit, shorten the production
        // time and lower the upgrade cost.
        SaveStatic.GetDiamondModel().SetLv(eDiamondType.AllShopProfitUp, 2);
        SaveStatic.GetDiamondModel().SetLv(eDiamondType.BakerySpdUp, 2);
        SaveStatic.GetDiamondModel().SetLv(eDiamondType.BakeryCostLow, 2);

        Assert.True(SaveStatic.GetShopProfitById(0) > profit);
        Assert.True(SaveStatic.GetCurrentProduceSecByShopId(0) < produce);
        Assert.True(SaveStatic.GetCurrentShopUpgradeCost(0) < cost);

        // A decimal in the data reads the same where the language writes decimals with a comma.
        bakery.SetPFITUp("1.5");
        // The level-4 profit with the 1.5 factor is taken under the current culture and must match
        // the one computed under de-DE below.
        profit = bakery.GetProfit(4);
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Assert.Equal(profit, bakery.GetProfit(4));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void DiamondsAndCoinsAreNotSpentPastWhatThePlayerHas()
    {
        BootManagers();
        SaveStatic.SetDiamond(5);
        // 5 - 20 is -15; the stored diamonds stop at 0 instead of going negative.
        SaveStatic.SetDiamond(SaveStatic.GetDiamond() - 20);

        Assert.Equal(0, SaveStatic.GetDiamond());
        Assert.False(SaveStatic.HasEnoughDiamond(1));
        // Having exactly the amount is enough; one coin more is not.
        Assert.True(SaveStatic.HasEnoughCoin(SaveStatic.GetCoin()));
        Assert.False(SaveStatic.HasEnoughCoin(SaveStatic.GetCoin() + 1));
    }

    [Fact]
    public void UnlockingAndUpgradingChangeTheModelsObjectsAndFireTheirEvents()
    {
        BootManagers();
        var events = new List<string>();
        EvtDispatcher.AddListener(Events.OnUnlockShop, a => events.Add("unlock " + a[0]));
        EvtDispatcher.AddListener(Events.OnShopLvChange, a => events.Add("lv " + a[0] + " " + a[1] + ">" + a[2]));
        EvtDispatcher.AddListener(Events.OnShopStockNumChange, a => events.Add("stock " + a[0] + " " + a[2]));
        EvtDispatcher.AddListener(Events.OnTownPersonNumChange, a => events.Add("traffic"));

        SaveStatic.UnlockShop(1);
        // The level comes first, the shop id second.
        SaveStatic.SetShopLv(3, 1);
        SaveStatic.SetShopStock(1, 4);
        int ppm = SaveStatic.GetCurrentPersonNum();
        SaveStatic.SetPersonLv(1);

        ShopModel weapon = SaveStatic.GetShopModelById(1);
        Assert.True(weapon.IsOpen());
        Assert.Equal(3, weapon.GetCurrentLv());
        Assert.Equal(4, weapon.GetStock());
        Assert.True(SaveStatic.GetCurrentPersonNum() > ppm);
        // The lv event carries the shop id, the old level and the new one, so the freshly unlocked
        // shop starts at level 1; the events arrive in the order of the calls.
        Assert.Equal(new[] { "unlock 1", "lv 1 1>3", "stock 1 4", "traffic" }, events);

        // The last traffic row is the top person level, for which the next cost is reported as -1.
        SaveStatic.SetPersonLv(Mgr.protoMgr.GetData().m_TrafficData.Count - 1);
        Assert.Equal(-1, SaveStatic.GetCurrentPersonCost());
    }
}
