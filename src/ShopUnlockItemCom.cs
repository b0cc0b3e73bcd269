/*
 * One row of a shop-unlock list. Set binds the shop id, icon, name, price and purchase callback.
 * SetHasBought switches between the bought and buyable states and shows the matching notices. A
 * click hands the id to the callback only once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopUnlockItemCom : MonoBehaviour
{
    public Image shopIcon;
    public Text shopNameTxt;
    public Button buyBtn;
    public Text priceTxt;
    public Text cntBuyNotificationTxt;
    public Text hasNoMoneyNotficationTxt;
    public GameObject hasBuyIcon;
    public Action<int> callback;
    public int shopId;

    /// <summary>
    /// The click listener is added once, however often Set is called on the same item.
    /// </summary>
    public void Set(int id, Sprite iconSpt, string name, string price, Action<int> cb)
    {
        shopId = id;
        callback = cb;
        shopIcon.sprite = iconSpt;
        shopNameTxt.text = name;
        priceTxt.text = price;
        buyBtn.onClick.RemoveListener(OnClickBuy);
        buyBtn.onClick.AddListener(OnClickBuy);
    }

    public void SetHasBought(bool flag, bool canBuy, bool hasMoney,bool townCanUnlock)
    {
        hasBuyIcon.SetActive(flag);
        buyBtn.gameObject.SetActive(!flag);
        // The button is interactable only when all three conditions hold. It is hidden outright
        // once the shop has been bought.
        buyBtn.interactable = canBuy && hasMoney && townCanUnlock;
        // The text is chosen only by townCanUnlock. When the town cannot unlock, the
        // go-to-next-town message is shown, even if canBuy is also false.
        cntBuyNotificationTxt.text = townCanUnlock ? Mgr.localizationMgr.GetStr("ShopUnlockPanelCantBuyNotification") : Mgr.localizationMgr.GetStr("ShopUnlockPanelGoToNextTownToUnlock");
        cntBuyNotificationTxt.gameObject.SetActive(!canBuy|| !townCanUnlock);
        // The no-money notice appears only when money is the sole obstacle: the shop is buyable,
        // not yet bought, and the town allows it.
        hasNoMoneyNotficationTxt.gameObject.SetActive(!hasMoney && canBuy && !flag && townCanUnlock);
    }

    public void OnClickBuy()
    {
        this.callback?.Invoke(this.shopId);
        // Clearing the callback turns later clicks into no-ops until Set supplies a new one, so
        // one row cannot trigger the purchase twice.
        this.callback = null;
    }
}
