/*
 * Holds references to every widget of the reward popup so RewardVideoGiftPanel can switch
 * sections, set texts and wire buttons. Awake fills each field by searching fixed child paths
 * under Root, overwriting whatever the Inspector assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoGiftPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Button FreeBtn;
    public Button VideoBtn;
    public Button DiamondBtn;
    public Button CloseBtn;

    public Text TitleTxt;
    public Text VideoTxt;
    public Text DiamondCountTxt;

    public GameObject quickProduceGo;
    public GameObject quickSellGo;
    public GameObject quickCoinGo;

    public Text quickCoinNumTxt; 
    public Text morePersonNumTxt ;
    public Text catchThiefCoinTxt;

    public GameObject coinIcon;
    public GameObject diamaondIcon;
    public GameObject diamaondBtnIcon;

    public GameObject morePersonGo;
    public GameObject catchThiefGo;
    public GameObject quickCoinBtnGo;

    public Text produceSecTxt;
    public Text sellSecTxt;
    
    public Button quickCoinX10Btn;
    public Button quickCoinGetBtn;

    public Text quickCoinX10CoinTxt;
    public GameObject maskLight;

    public GameObject quickCoinX10VideoImg;
    public GameObject quickCoinX10LoadingImg;

    public GameObject quickCoinX10DiamondIcon;
    public GameObject quickCoinX10CoinIcon;
    
    public Text quickCoinX10PlusTxt;
    /// <summary>
    /// Transform.Find returns null for a path that does not exist, and calling GetComponent or
    /// gameObject on that null then throws, so renaming or moving any child in the prefab breaks
    /// this method.
    /// </summary>
    void Awake()
    {
        BGImg = transform.Find("Root/Middle/BGImg").GetComponent<Image>();
        FreeBtn = transform.Find("Root/Middle/FreeBtn").GetComponent<Button>();
        VideoBtn = transform.Find("Root/Middle/VideoBtn").GetComponent<Button>();
        DiamondBtn = transform.Find("Root/Middle/DiamondBtn").GetComponent<Button>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        VideoTxt = transform.Find("Root/Middle/VideoBtn/VideoTxt").GetComponent<Text>();
        DiamondCountTxt = transform.Find("Root/Middle/DiamondBtn/DiamondCountTxt").GetComponent<Text>();

        quickProduceGo = transform.Find("Root/Middle/QuickProduce").gameObject;
        quickSellGo = transform.Find("Root/Middle/QuickSell").gameObject;
        quickCoinGo = transform.Find("Root/Middle/QuickCoin").gameObject;
        // The three count labels sit under each section's BG node; the panel writes reward amounts
        // into them.
        quickCoinNumTxt = transform.Find("Root/Middle/QuickCoin/BG/CoinText").GetComponent<Text>();
        morePersonNumTxt = transform.Find("Root/Middle/MorePerson/BG/PersonNumTxt").GetComponent<Text>();
        catchThiefCoinTxt = transform.Find("Root/Middle/CatchThief/BG/CoinText").GetComponent<Text>();

        // The coin and diamond icons are children of the quick-coin amount label; the panel shows
        // exactly one of them per roll.
        coinIcon = transform.Find("Root/Middle/QuickCoin/BG/CoinText/GoldIconImg").gameObject;
        diamaondIcon = transform.Find("Root/Middle/QuickCoin/BG/CoinText/DiamondIconImg").gameObject;
        diamaondBtnIcon = transform.Find("Root/Middle/DiamondBtn/IconImg").gameObject;
        morePersonGo = transform.Find("Root/Middle/MorePerson").gameObject;
        catchThiefGo = transform.Find("Root/Middle/CatchThief").gameObject;
        quickCoinBtnGo = transform.Find("Root/Middle/QuickCoinBtns").gameObject;
        
        // The produce and sell second labels are both looked up under child nodes named
        // PersonNumTxt.
        produceSecTxt = transform.Find("Root/Middle/QuickProduce/BG/PersonNumTxt").GetComponent<Text>();
        sellSecTxt = transform.Find("Root/Middle/QuickSell/BG/PersonNumTxt").GetComponent<Text>();
        // Children of QuickCoinBtns: the full-reward button and the collect button shown together
        // in X10 mode.
        quickCoinX10Btn = transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn").GetComponent<Button>();
        quickCoinGetBtn = transform.Find("Root/Middle/QuickCoinBtns/CollectBtn").GetComponent<Button>();
        
        quickCoinX10CoinTxt = transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/Grid/CoinTxt").GetComponent<Text>();
        // Light, video image and loading image are toggled by SetX10Btn and the ad-ready handler.
        maskLight = transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/Mask/Light").gameObject;

        quickCoinX10VideoImg =  transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/Grid/VideoImg").gameObject;
        quickCoinX10LoadingImg =  transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/Grid/LoadingImg").gameObject;

        quickCoinX10DiamondIcon =  transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/PlusContainer/DiamondIcon").gameObject;
        quickCoinX10CoinIcon =  transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/PlusContainer/CoinIcon").gameObject;

        quickCoinX10PlusTxt =  transform.Find("Root/Middle/QuickCoinBtns/QuickCoinVideoBtn/PlusContainer/PlusTxt").GetComponent<Text>();
    }
}
