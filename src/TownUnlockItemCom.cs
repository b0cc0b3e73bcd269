/*
 * One town row in the unlock list. SetData hides all four state markers, then shows the one for
 * the given state, sets the multiplier text and greys the background for Locked and CantBuy. It
 * also sets the price, name, icon and the click action for the buy button.
 */
using System;
using System.Numerics;
using CFramework;
using UnityEngine;
using UnityEngine.UI;

public class TownUnlockItemCom : MonoBehaviour
{
    public Text titleTxt;
    public GameObject usingGo;
    public GameObject lockedGo;
    public GameObject cantBuyGo;
    public GameObject hasBoughtGo;
    public Button buyBtn;
    public Text priceTxt;
    public Text profitPlusTxt;
    public Action clickCallback;
    public Image townBGImg;
    private BigInteger price;
    public void SetData(eTownUnlockState state, string nameStr, string iconName, float profitPlusValue, BigInteger price, Action cb){
      // Clearing all four markers first means a row given a new state shows only the one marker
      // chosen below.
      usingGo.SetActive(false);
      lockedGo.SetActive(false);
      cantBuyGo.SetActive(false);
      hasBoughtGo.SetActive(false);
        switch(state){
          case eTownUnlockState.Using:
            // The multiplier is rounded to a whole number, so 3 shows as x3.
            profitPlusTxt.text = "x" + profitPlusValue.ToString("0");
            usingGo.SetActive(true);
          break;
          case eTownUnlockState.Locked:
            townBGImg.color = Color.gray;
            profitPlusTxt.text = "x" + profitPlusValue.ToString("0");
            lockedGo.SetActive(true);
          break;
          case eTownUnlockState.CantBuy:
            // A town that cannot be bought yet shows a question mark instead of its multiplier.
            profitPlusTxt.text = "?";
            townBGImg.color = Color.gray;
            cantBuyGo.SetActive(true);
          break;
          case eTownUnlockState.HasBought:
            profitPlusTxt.text = "x" + profitPlusValue.ToString("0");
            hasBoughtGo.SetActive(true);
          break;
        }
        this.price = price;
        // The price text is filled for every state, not only for the buyable one.
        priceTxt.text = StringUtils.GetNumStr(price);
        titleTxt.text = nameStr;
        townBGImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, iconName);
        clickCallback = cb;
        // The button is enabled only on the buyable row, and only when the current coins cover the
        // price.
        buyBtn.interactable = state == eTownUnlockState.Locked && SaveStatic.HasEnoughCoin(price);
        buyBtn.onClick.AddListener(clickCallback.Invoke);
    }    
}
