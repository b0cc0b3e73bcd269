using System.Numerics;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Pays each sale: the shop's profit goes to the coins and its number floats up at the shop.
/// </summary>
public class GameCoinHandler {
    public GameCoinHandler() {
        EvtDispatcher.AddListener(Events.OnFinishSell, OnFinishSell);
    }

    private void OnFinishSell(object[] args) {
        int shopId = (int)args[2];
        Vector3 pos = (Vector3)args[3];
        BigInteger coin = SaveStatic.GetShopProfitById(shopId);
        SaveStatic.SetCoin(SaveStatic.GetCoin() + coin);
        EvtDispatcher.Trigger(Events.OnShowCoinNumEff, coin, pos);
    }

    public void Dispose() {
        EvtDispatcher.RemoveListener(Events.OnFinishSell, OnFinishSell);
    }
}
