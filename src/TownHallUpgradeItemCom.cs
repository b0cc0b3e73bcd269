/*
 * UI row for an upgrade entry. Set fills the name, info and button texts and passes the click
 * action to the button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TownHallUpgradeItemCom : MonoBehaviour
{
    public Text itemNameTxt;
    public Text itemInfoTxt;
    public Text upgradeBtnTxt;
    public Text upgradeBtnCoinTxt;

    public UIMultiClickButton btn;

    public void Set(string n, string i, string ut, string uc, Action cb){
      itemNameTxt.text = n;
      itemInfoTxt.text = i;
      upgradeBtnTxt.text = ut;
      upgradeBtnCoinTxt.text = uc;
      btn.SetCallback(cb);
    }
    public void SetBtnActive(bool flag){
      btn.SetActive(flag);
    }
}
