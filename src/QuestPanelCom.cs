/*
 * Caches the quest panel's widgets by looking up fixed child paths under this transform in Awake
 * and storing each component in a public field. Most fields point inside the QuestItem node under
 * Grid. The same node is also stored as prefabItem, so those fields refer to that one template row
 * and not to any rows later made from it. If a path in the hierarchy is renamed, transform.Find
 * returns null and the GetComponent call on it throws during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestPanelCom : MonoBehaviour
{
    public Image BGImg;
    public ScrollRect DrawRootSRct;
    public Button CloseBtn;
    public Text TitleTxt;
    public Image ViewRootImg;
    public Image XIconImg;
    public LayoutGroup GridLygp;
    public Image IconUnFinishImg;
    public Image IconFinishImg;
    public Text InfoTxt;
    public Button GetBtn;
    public Text RewardTxt;
    public Image CoinIconImg;
    public Text RewardNumTxt;
    public Image DiamondIconImg;
    public Text BuyTxt;
    public Image FGImg;
    public Text PercentTxt;
    public QuestItemCom prefabItem;

    /// <summary>
    /// Awake runs before Start, so other scripts' Start methods see these fields filled; any values
    /// set in the Inspector are overwritten here.
    /// </summary>
    private void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        DrawRootSRct = transform.Find("Root/Middle/DrawRoot").GetComponent<ScrollRect>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        ViewRootImg = transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
        XIconImg = transform.Find("Root/TopBar/CloseBtn/XIcon").GetComponent<Image>();
        GridLygp = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();
        // Everything from here to the end of Awake resolves under the single QuestItem child, so
        // it describes that template row, not each quest.
        IconUnFinishImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/IconUnFinish").GetComponent<Image>();
        IconFinishImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/IconFinish").GetComponent<Image>();
        InfoTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/InfoTxt").GetComponent<Text>();
        GetBtn = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/GetBtn").GetComponent<Button>();
        RewardTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/RewardTxt").GetComponent<Text>();
        CoinIconImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/CoinIcon").GetComponent<Image>();
        RewardNumTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/RewardNumTxt").GetComponent<Text>();
        DiamondIconImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/DiamondIcon").GetComponent<Image>();
        BuyTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/GetBtn/BuyTxt").GetComponent<Text>();
        FGImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/ProgressBar/FGImg").GetComponent<Image>();
        PercentTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem/ProgressBar/PercentTxt").GetComponent<Text>();
        // The template row itself, looked up by the same path as the fields above; it has to carry
        // a QuestItemCom component or this field ends up null.
        prefabItem = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/QuestItem").GetComponent<QuestItemCom>();
    }
}
