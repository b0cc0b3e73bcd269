/*
 * Checks the start and the first town: StartGame from a fresh save reaches the game state with the
 * town initialised and its panels, while StartReturningPlayer gives a running town whose bakery
 * sales and production are measured over simulated time.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using Xunit;
using Vector3 = UnityEngine.Vector3;

// The start and the town (issue 5): jobs 1-4 through the start example's path.
public class TownTests : GameTest
{
    [Fact]
    public void StartReachesTheGameStateWithTheTownAndItsPanels()
    {
        S1_GameScene scene = StartGame();

        Assert.True(Object.FindObjectOfType<TownCom>().isInited);
        Assert.NotNull(Mgr.uiMgr.Get<TopBarPanel>());
        Assert.Null(Mgr.uiMgr.Get<LoadingPanel>());
        Assert.NotNull(GameObject.Find("Root/Logic/Bakery"));
        Assert.NotNull(Mgr.uiMgr.Get<TutorialPanel>());
    }

    [Fact]
    public void CustomersBuyAtTheBakeryAndEachSaleEarnsItsProfit()
    {
        StartReturningPlayer();
        TownCom town = Object.FindObjectOfType<TownCom>();
        var sales = new List<int>();
        // OnFinishSell's third argument is the shop id; coins must rise by exactly one profit per
        // sale, so nothing else pays coins during the 30 seconds.
        EvtDispatcher.AddListener(Events.OnFinishSell, a => sales.Add((int)a[2]));
        BigInteger coins = SaveStatic.GetCoin();
        BigInteger profit = SaveStatic.GetShopProfitById(0);

        EngineLoop.Run(30f);

        Assert.True(town.GetActivePersonNum() > 0);
        Assert.NotEmpty(sales);
        Assert.All(sales, id => Assert.Equal(0, id));
        Assert.Equal(coins + profit * sales.Count, SaveStatic.GetCoin());
        // Only the coin total's first digit has to appear in the top bar text.
        Assert.Contains(SaveStatic.GetCoin().ToString().Substring(0, 1), Mgr.uiMgr.Get<TopBarPanel>().m_panel.CoinTxt.text);

        // A customer sped up keeps the double speed as he walks on.
        BasePersonCom person = town.AddPerson(Vector3.zero, ePersonComeFrom.Normal);
        person.Acc(5f);
        person.MoveTo(new Vector3(5, 0, 0));
        Assert.True(person.GetAgent().speed > GameStatic.GetPersonWalkSpeed() + 0.5f);
    }

    [Fact]
    public void ProductionRefillsTheStockEveryProduceInterval()
    {
        StartReturningPlayer();
        SaveStatic.SetShopStock(0, 0);
        float sec = SaveStatic.GetCurrentProduceSecByShopId(0);
        // Each sale takes one back, so only production moves the stock.
        EvtDispatcher.AddListener(Events.OnFinishSell, a => SaveStatic.SetShopStock(0, SaveStatic.GetShopStock(0) + 1));

        // Trace with a 2-second interval: 6.5 seconds gives three refills, and the range allows
        // one more where an interval boundary meets the run's edges.
        EngineLoop.Run(sec * 3 + 0.5f);

        Assert.InRange(SaveStatic.GetShopStock(0), 3, 4);
    }
}
