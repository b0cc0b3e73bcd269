/*
 * Fills one upgrade row: it loads the icon sprite by name, sets the name, info and button texts,
 * and binds the button callback. A longer Set overload also drives a progress bar and the level,
 * seconds and percentage texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoUpgradeItemCom : MonoBehaviour
{
    public Image icon;
    public Text itemNameTxt;
    public Text itemInfoTxt;
    public Text upgradeBtnTxt;
    public Text upgradeBtnCoinTxt;
    public UIMultiClickButton btn;

    public UGUIProgressBarCom progress;
    public Text lvTxt;
    public Text produceSecTxt;
    public Text idTxt;

    public Text percentageTxt;

    /// <summary>
    /// The short overload leaves progress, lvTxt, produceSecTxt and percentageTxt untouched, so a
    /// row first filled by the long overload keeps its old values there.
    /// </summary>
    public void Set(string n, string ic, string i, string ut, string uc, string idStr, Action cb)
    {
        icon.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, ic);
        itemNameTxt.text = n;
        itemInfoTxt.text = i;
        upgradeBtnTxt.text = ut;
        upgradeBtnCoinTxt.text = uc;
        idTxt.text = idStr;
        btn.SetCallback(cb);
    }

    public void Set(string n,string ic, string i, string ut, string uc ,float progress,int lv,float sec,string idStr,string percent, Action cb)
    {
        icon.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, ic);
        itemNameTxt.text = n;
        itemInfoTxt.text = i;
        upgradeBtnTxt.text = ut;
        upgradeBtnCoinTxt.text = uc;
        // The parameter named progress hides the field, which is why the bar is reached through
        // this.progress.
        this.progress.SetProgress(progress);
        // For lv 3, sec 1.5 and percent "20", the texts become the CommonLv string followed by
        // ".3", then "1.50" followed by the CommonSec string, then "+20%".
        lvTxt.text = Mgr.localizationMgr.GetStr("CommonLv") +"."+ lv.ToString();
        produceSecTxt.text = sec.ToString("0.00")+Mgr.localizationMgr.GetStr("CommonSec");
        btn.SetCallback(cb);
        idTxt.text = idStr;
        percentageTxt.text = "+" + percent + "%";
    }

    public void SetBtnActive(bool flag)
    {
        this.btn.SetActive(flag);
    }
}
