/*
 * Resolves the shop-unlock dialog's widgets from fixed child paths when Unity calls Awake, for
 * SingleShopUnlockPanel to use.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleShopUnlockPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Image TopImg;
    public Button CloseBtn;
    public Text TitleTxt;
    public Button YesBtn;
    
    public Image XImg;
    public Image IconImg;
    public Text InfoTxt;
    public Text CoinTxt;
    public Image CoinIConImg;

    void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        TopImg = transform.Find("Root/TopBar/TopImg").GetComponent<Image>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        // Every lookup needs the exact child path. A missing child makes Find return null, and the
        // chained GetComponent call then throws.
        YesBtn = transform.Find("Root/Middle/AskGo/YesBtn").GetComponent<Button>();
        XImg = transform.Find("Root/TopBar/CloseBtn/XImg").GetComponent<Image>();
        IconImg = transform.Find("Root/Middle/AskGo/Info/IconImg").GetComponent<Image>();
        InfoTxt = transform.Find("Root/Middle/AskGo/Info/InfoTxt").GetComponent<Text>();
        CoinTxt = transform.Find("Root/Middle/AskGo/Info/CoinTxt").GetComponent<Text>();
        // The coin icon is a child of the coin text object, so it moves with that text.
        CoinIConImg = transform.Find("Root/Middle/AskGo/Info/CoinTxt/CoinICon").GetComponent<Image>();
    }
}
