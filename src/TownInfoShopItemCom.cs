/*
 * One shop row in the town info list. SetData writes already formatted strings into the texts and
 * loads the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownInfoShopItemCom : MonoBehaviour
{
    public Text titleTxt; 
    public Text profitTxt; 
    public Text lvTxt; 
    public Text stockTxt; 
    public Text queueNumTxt; 
    public Image shopIconImg; 
    public Text profitPerminTxt; 

    public void SetData(string title, string iconName, string profit, string profitPermin, string lv, string stock, string queueNum){
      titleTxt.text = title;
      profitTxt.text = profit;
      profitPerminTxt.text = profitPermin;
      lvTxt.text = lv;
      stockTxt.text = stock;
      // The icon sprite is loaded by name from resources as a texture asset on every call.
      shopIconImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, iconName);

      queueNumTxt.text = queueNum;
    }

}
