/*
 * Finds the top bar's counters, buttons, icons and clone templates under fixed child paths in
 * Awake, for TopBarPanel to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarPanelCom : MonoBehaviour
{
    public Text CoinTxt;
    public Button DiamondBtn;
    public Button CoinBtn;
    public Text DiamondTxt;
    public Image IconImg;
    public Image DiamondIconImg;
    public Image DiamondBtnIconImg;
    public GameObject MiddleGo;
    public GameObject CoinPrefab;
    public GameObject DiamondPrefab;
    public GameObject ProfitGo;
    public TopBarPanelProfitItemCom profitItem;

    private void Awake()
    {
        CoinTxt = transform.Find("Top/CoinTxt").GetComponent<Text>();
        DiamondBtn = transform.Find("Top/DiamondBtn").GetComponent<Button>();
        CoinBtn = transform.Find("Top/CoinBtn").GetComponent<Button>();
        DiamondTxt = transform.Find("Top/DiamondTxt").GetComponent<Text>();
        IconImg = transform.Find("Top/CoinBtn/IconImg").GetComponent<Image>();
        DiamondIconImg = transform.Find("Top/DiamondBtn/IconImg").GetComponent<Image>();
        DiamondBtnIconImg = transform.Find("Top/DiamondBtn/DiamondBtnIcon").GetComponent<Image>();
        MiddleGo = transform.Find("Middle").gameObject;
        // CoinPrefab and DiamondPrefab are scene children cloned for the reward effects. Clones
        // share their parent, and IconImg and DiamondIconImg are the flight targets.
        CoinPrefab = transform.Find("Middle/CoinImg").gameObject;
        DiamondPrefab = transform.Find("Middle/DiamondImg").gameObject;
        ProfitGo = transform.Find("Top/ProfitGo").gameObject;
        // The profit row template sits under ProfitGo/Grid. TopBarPanel clones it into that same
        // parent once for each open shop.
        profitItem = transform.Find("Top/ProfitGo/Grid/ProfitItem").GetComponent<TopBarPanelProfitItemCom>();
    }
}
