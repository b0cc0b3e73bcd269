/*
 * Holds references to the main game HUD's widgets so other code can reach them through public
 * fields. Awake looks up every public field by a fixed child path under this transform. Any
 * Inspector value is overwritten, and the fields are only usable once Awake has run. A renamed or
 * moved child makes Transform.Find return null, so the chained GetComponent or gameObject access
 * throws during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanelCom : MonoBehaviour {
    public Button NoADBtn;
    public Button ScholarBtn;
    public Button ConfigBtn;
    public Button QuestBtn;
    public GameObject QuestFinishGo;
    public GameObject QuestUnFinishGo;
    public Button TownUnlockBtn;
    public Button TownInfoBtn;
    public Button DiamondUpgradeBtn;
    public Button DoubleRewardBtn;
    public Button ShopBtn;
    /// <summary>
    /// Points at an existing gift-pack child under Bottom/GiftPacks/Grid, not at a project asset.
    /// </summary>
    public GiftPackIconCom GiftPackPrefab;
    public GameObject IconRoot;
    /// <summary>
    /// Resolved from Top/MsgLeftBar/MsgIconBtn, so it is a live child of MsgLeftBarGo.
    /// </summary>
    public Button MsgIconPrefab;

    public GameObject FaceGo;
    public GameObject ProgressGo;
    public GameObject TopGo;
    public GameObject MsgLeftBarGo;
    public GameObject BottomGo;
    /// <summary>
    /// Found at the same path as IconRoot, so both fields hold one object.
    /// </summary>
    public GameObject ScreenRootGo;
    public Text DoubleRewardRemainTimeTxt;
    public Image DoubleRewardBGImg;
    public GameObject QuickProduceGo;
    public GameObject QuickSellGo;
    public Text QuickProduceSecTxt;
    public Text QuickSellSecTxt;
    public GameObject UnlockTownSignal;
    /// <summary>
    /// An existing Text under ScreenIconRoot, inside the object held by IconRoot.
    /// </summary>
    public Text SpendCoinTxtPrefab;

    /// <summary>
    /// Stored as CanvasGroup rather than GameObject, so these tips can be faded through their
    /// alpha.
    /// </summary>
    public CanvasGroup newQuestGo;
    public CanvasGroup completeQuestGo;
    public GameObject questGo;

    /// <summary>
    /// The path strings must match the panel hierarchy exactly, since the lookups are
    /// case-sensitive.
    /// </summary>
    void Awake() {
        NoADBtn = transform.Find("Top/BuyItemGrid/NoADContent/NoADBtn").GetComponent<Button>();
        ScholarBtn = transform.Find("Top/BuyItemGrid/ScholarContent/ScholarBtn").GetComponent<Button>();
        ConfigBtn = transform.Find("Top/ConfigBtn").GetComponent<Button>();
        QuestBtn = transform.Find("Top/QuestBtn").GetComponent<Button>();
        // Both quest backgrounds are children of QuestBtn, so hiding the button hides them as
        // well.
        QuestFinishGo = transform.Find("Top/QuestBtn/QuestFinishBG").gameObject;
        QuestUnFinishGo = transform.Find("Top/QuestBtn/QuestUnfinishBG").gameObject;
        MsgIconPrefab = transform.Find("Top/MsgLeftBar/MsgIconBtn").GetComponent<Button>();
        FaceGo = transform.Find("Middle/FaceGo").gameObject;
        ScreenRootGo = transform.Find("ScreenIconRoot").gameObject;
        ProgressGo = transform.Find("Middle/ProgressGo").gameObject;
        TownInfoBtn = transform.Find("Bottom/TownBtn").GetComponent<Button>();
        DiamondUpgradeBtn = transform.Find("Bottom/DiamondUpgradeBtn").GetComponent<Button>();
        DoubleRewardBtn = transform.Find("Bottom/DoubleRewardBtn").GetComponent<Button>();
        ShopBtn = transform.Find("Bottom/ShopBtn").GetComponent<Button>();
        // Lives under Top, unlike TownInfoBtn, which lives under Bottom.
        TownUnlockBtn = transform.Find("Top/TownUnlockBtn").GetComponent<Button>();
        GiftPackPrefab = transform.Find("Bottom/GiftPacks/Grid/GiftPack").GetComponent<GiftPackIconCom>();
        IconRoot = transform.Find("ScreenIconRoot").gameObject;
        DoubleRewardRemainTimeTxt = transform.Find("Bottom/DoubleRewardBtn/RemainTimeTxt").GetComponent<Text>();
        DoubleRewardBGImg = transform.Find("Bottom/DoubleRewardBtn/DoubleTxtBG").GetComponent<Image>();
        SpendCoinTxtPrefab = transform.Find("ScreenIconRoot/SpendCoinNumTxt").GetComponent<Text>();
        UnlockTownSignal = transform.Find("Top/TownUnlockBtn/NewTownSignalImg").gameObject;
        TopGo = transform.Find("Top").gameObject;
        BottomGo = transform.Find("Bottom").gameObject;
        MsgLeftBarGo = transform.Find("Top/MsgLeftBar").gameObject;
        QuickProduceGo = transform.Find("Top/QuickIcons/QuickProduce").gameObject;
        QuickSellGo = transform.Find("Top/QuickIcons/QuickSell").gameObject;
        QuickProduceSecTxt = transform.Find("Top/QuickIcons/QuickProduce/QuickSecTxt").GetComponent<Text>();
        QuickSellSecTxt = transform.Find("Top/QuickIcons/QuickSell/QuickSecTxt").GetComponent<Text>();
        newQuestGo = transform.Find("Top/QuestTip/New").GetComponent<CanvasGroup>();
        completeQuestGo = transform.Find("Top/QuestTip/Complete").GetComponent<CanvasGroup>();
        questGo = transform.Find("Top/QuestTip").gameObject;
    }
}
