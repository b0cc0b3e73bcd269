/*
 * Fills one profit-list row with a shop's name, its profit text and an icon sprite loaded from
 * resources by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarPanelProfitItemCom : MonoBehaviour
{

    public Text shopNameTxt;
    public Text profitTxt;
    public Image shopIconImg;

    public void SetData(string shopName, string profit, string shopIcon)
    {
        shopNameTxt.text = shopName;
        profitTxt.text = profit;
        shopIconImg.sprite =  Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, shopIcon);
    }
}
