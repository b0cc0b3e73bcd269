/*
 * Holds references to the popup's widgets, found by fixed hierarchy paths when the object wakes,
 * so DoubleRewardPanel can drive them without doing its own lookups. Only some of these fields are
 * read by the panel code; the rest are located here but otherwise left alone. If a node in the
 * prefab is renamed or moved, Transform.Find returns null and the following GetComponent call
 * throws, which stops every later lookup in Awake.
 */
using CFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields are public so the panel can read them; Awake overwrites any values assigned to them
/// in the inspector.
/// </summary>
public class DoubleRewardPanelCom : MonoBehaviour
{
    public Image            BGImg; // 背景图
    public Button           CloseBtn; // 关闭按钮
    public Text             NameTxt; // 页面标题
    public Image            ViewRootImg; // 根节点，决定页面大小
    public Image            ClickAreaImg; // 点击区域图片（决定关闭按钮的响应区域）
    public LayoutGroup      GridLygp; // 格子布局组件

    public Text             InfoTxt; // 信息说明
    public Image            IconImg;
    public Text             IncomeTxt;
    public Text             X2Txt;
    /// <summary>
    /// Receives the formatted remaining boost time from the panel on every frame.
    /// </summary>
    public Text             LastTimeTxt;
    public Text             GemsTxt;
    /// <summary>
    /// Seven labels numbered 0 to 6 sit under the gem progress bar node; the panel code does not
    /// set their text.
    /// </summary>
    public Text             VideoNum0Txt;
    public Text             VideoNum1Txt;
    public Text             VideoNum2Txt;
    public Text             VideoNum3Txt;
    public Text             VideoNum4Txt;
    public Text             VideoNum5Txt;
    public Text             VideoNum6Txt;
    public Text             VideoTxt;
    /// <summary>
    /// Found under the same LastTimeProgressBar node that IncomeDoubleProgress wraps.
    /// </summary>
    public Image            FGImg; // 增加收益剩余时间进度条-前景
    public Button           VideoBtn; // 观看视频按钮
    public UGUIProgressBarCom IncomeDoubleProgress; // 增加收益剩余进度条
    public UGUIProgressBarCom GemProgress; // 宝石奖励进度条
    public Button           GetGemBtn; // 领取宝石按钮
    public GameObject       GetGemRemainTimeGo; // 领取宝石剩余时间部分
    /// <summary>
    /// Shows the claim cooldown countdown while GetGemRemainTimeGo is active.
    /// </summary>
    public Text             GetGemRemainTimeTxt;
    public GameObject       GemFullGo; // 观看视频满了
    public GameObject       GemProgressBarGo;
    public Text             GemInfoTxt;

    /// <summary>
    /// DoubleRewardPanel.Init reads CloseBtn, VideoBtn and GetGemBtn straight away, so Awake must
    /// already have run, which Unity does only for an active object.
    /// </summary>
    void Awake()
    {
        // BGImg sits directly under this object; every other path starts at Root.
        BGImg                    = transform.Find("BGImg").GetComponent<Image>();
        CloseBtn                 = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        NameTxt                  = transform.Find("Root/TopBar/NameTxt").GetComponent<Text>();
        ViewRootImg              = transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
        ClickAreaImg             = transform.Find("Root/TopBar/CloseBtn/ClickArea").GetComponent<Image>();
        // Grid is the parent of both TopContainer and BottomContainer, which all the following
        // paths go through.
        GridLygp                 = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();

        InfoTxt                  = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/InfoTxt").GetComponent<Text>();
        IconImg                  = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/IconImg").GetComponent<Image>();
        IncomeTxt                = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/IncomeLastTime/IncomeTxt").GetComponent<Text>();
        X2Txt                    = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/IncomeLastTime/X2").GetComponent<Text>();
        LastTimeTxt              = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/IncomeLastTime/LastTimeTxt").GetComponent<Text>();
        GemsTxt                  = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/GemsTxt").GetComponent<Text>();
        VideoNum0Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum0Txt").GetComponent<Text>();
        VideoNum1Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum1Txt").GetComponent<Text>();
        VideoNum2Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum2Txt").GetComponent<Text>();
        VideoNum3Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum3Txt").GetComponent<Text>();
        VideoNum4Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum4Txt").GetComponent<Text>();
        VideoNum5Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum5Txt").GetComponent<Text>();
        VideoNum6Txt             = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/VideoNum6Txt").GetComponent<Text>();
        VideoTxt                 = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/VideoBtn/VideoTxt").GetComponent<Text>();
        FGImg                    = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/IncomeLastTime/LastTimeProgressBar/FG").GetComponent<Image>();
        VideoBtn                 = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/VideoBtn").GetComponent<Button>();
        // The progress bar components come from the bar nodes themselves, while FG above is one of
        // their children.
        IncomeDoubleProgress     = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TopContainer/IncomeLastTime/LastTimeProgressBar").GetComponent<UGUIProgressBarCom>();
        GemProgress              = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/GemsProgressBar").GetComponent<UGUIProgressBarCom>();
        GetGemBtn                = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GetGemBtn").GetComponent<Button>();
        // Containers are stored as GameObjects so the panel can show or hide them with SetActive.
        GetGemRemainTimeGo       = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/RemainTimeContainer").gameObject;
        GetGemRemainTimeTxt      = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/RemainTimeContainer/TimeTxt").GetComponent<Text>();
        GemFullGo                = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar/IconFullImg").gameObject;
        GemProgressBarGo         = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/GemProgressBar").gameObject;

        // This is a different node from the InfoTxt in TopContainer: it lives in BottomContainer
        // and is also not written by the panel.
        GemInfoTxt               = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/BottomContainer/InfoTxt").GetComponent<Text>();
    }
}
