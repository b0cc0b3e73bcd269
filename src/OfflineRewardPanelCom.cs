/*
 * Looks up the offline reward panel's widgets by child path in Awake for OfflineRewardPanel to
 * use. Every public field is assigned, and any Inspector value is overwritten. A changed hierarchy
 * path makes the chained lookup throw during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineRewardPanelCom : MonoBehaviour {
    public Image BGImg;
    public Button CloseBtn;
    public Text TitleTxt;
    public Button CollectBtn;
    public Text OfflineNotificationTxt;
    public Button VideoBtn;
    public Text CoinTxt;
    public Button GoScholarBtn;
    public Text ScholarNoBuyNotificationTxt;
    public Text ScholarHasBuyNotificationTxt;
    public Text XIconTxt;
    public Text OfflineHourTxt;
    public GameObject hasBoughtScholarGo;
    public GameObject hasnotBuyScholarGo;

    private void Awake() {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        TitleTxt = transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
        // The collect, video and coin widgets share the InfoContent parent.
        CollectBtn = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/InfoContent/CollectBtn").GetComponent<Button>();
        OfflineNotificationTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/InfoContent/OfflineNotificationTxt").GetComponent<Text>();
        VideoBtn = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/InfoContent/VideoBtn").GetComponent<Button>();
        CoinTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/InfoContent/CoinTxt").GetComponent<Text>();
        // Lives under NoBuy, so it is hidden whenever hasnotBuyScholarGo is inactive.
        GoScholarBtn = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ScholarContent/NoBuy/GoScholarBtn").GetComponent<Button>();
        ScholarNoBuyNotificationTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ScholarContent/NoBuy/ScholarNotificationTxt").GetComponent<Text>();
        // Resolves the same child as OfflineHourTxt, so both fields refer to one Text and the last
        // value written is the one shown.
        ScholarHasBuyNotificationTxt =
            transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ScholarContent/AlreadyBuy/OfflineHourTxt").GetComponent<Text>();
        // A Text under CloseBtn, not an Image.
        XIconTxt = transform.Find("Root/TopBar/CloseBtn/XIcon").GetComponent<Text>();
        OfflineHourTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ScholarContent/AlreadyBuy/OfflineHourTxt").GetComponent<Text>();
        // Parent objects of the two scholar views. OfflineRewardPanel shows exactly one of them,
        // depending on whether a scholar has been bought.
        hasBoughtScholarGo = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ScholarContent/AlreadyBuy").gameObject;
        hasnotBuyScholarGo = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ScholarContent/NoBuy").gameObject;
    }
}
