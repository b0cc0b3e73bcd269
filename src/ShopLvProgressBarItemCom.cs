/*
 * Shows the previous and next level marks and fills a bar by how far the current level lies
 * between them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopLvProgressBarItemCom : MonoBehaviour
{
    public UGUIProgressBarCom progressBar;
    public Text prevLvTxt, nextLvTxt;
    public Text multiProfitTxt;

    public void SetLvl(int currentLv, int preLv, int nxtLv)
    {
        prevLvTxt.text = preLv.ToString();
        nextLvTxt.text = nxtLv.ToString();
        progressBar.smooth = 0;
        // The fraction is taken relative to preLv, so current 15, previous 10 and next 20 give
        // (15-10)/(20-10) = 0.5.
        progressBar.SetProgress((float)(currentLv - preLv) / (float)(nxtLv - preLv));
    }

    public void SetMultTxt(string txt)
    {
        multiProfitTxt.text = txt;
    }
}
