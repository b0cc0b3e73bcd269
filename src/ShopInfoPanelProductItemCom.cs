/*
 * Shows one product entry with an icon, a level and an optional multiplier with a coin image, and
 * can grey out the icon by swapping its material.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoPanelProductItemCom : MonoBehaviour
{
    public Image iconImg;
    public Text lvTxt;
    public Text multiTxt;
    public Image coinImg;

    public Material grayMat;
    public Material selfMat;

    public void Awake()
    {
    }

    /// <summary>
    /// Only the icon's material changes, so the GameObject's active state stays as it is.
    /// </summary>
    public void SetActive(bool flag)
    {
        if (!flag)
        {
            iconImg.material = grayMat;
        }
        else
        {
            iconImg.material = selfMat;
        }

    }

    public void SetData(string iconName, int lv, float multi)
    {
        lvTxt.text = lv + "";
        // A multiplier of 0 hides both the text and the coin. Other values are rounded by the "0"
        // format, so 2.5 shows "x3" and 0.4 shows "x0" with the coin visible.
        multiTxt.text = multi == 0 ? "" : "x" + multi.ToString("0");
        coinImg.gameObject.SetActive(multi != 0);
        iconImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, iconName);
    }
}
