/*
 * Finds the diamond upgrade panel's parts by fixed child paths in Awake. Most fields point into
 * the single UpgradeItem row under the scroll view's grid. DiamondUpgradePanel clones that row
 * through itemPrefab, so these direct references reach only the template row and never the clones,
 * which are created after this lookup.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondUpgradePanelCom : MonoBehaviour
{
    public Image BGImg;
    public ScrollRect DrawRootSRct;
    public Button CloseBtn;
    public Text NameTxt;
    public Image ViewRootImg;
    public LayoutGroup GridLygp;
    public Image IconImg;
    public Text InfoTxt;
    public Text IncreaseTxt;
    public Button ConfirmBtn;
    public Image LvBGImg;
    public Image LvProgressImg;
    public Text CostTxt;
    public Text UpgradeTxt;
    public Text LvTxt;
    public DiamondUpgradeItemCom itemPrefab;


    private void Awake()
    {
        BGImg = transform.Find("BGImg").GetComponent<Image>();
        // ViewRoot and Grid nest under DrawRoot, and the upgrade rows live inside Grid.
        DrawRootSRct = transform.Find("Root/Middle/DrawRoot").GetComponent<ScrollRect>();
        CloseBtn = transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
        NameTxt = transform.Find("Root/Middle/InfoContent/NameTxt").GetComponent<Text>();
        ViewRootImg = transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
        GridLygp = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();
        // These item-level fields all resolve children of the template UpgradeItem, so renaming
        // parts of that row breaks these paths and the cloned rows alike.
        IconImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/IconImg").GetComponent<Image>();
        InfoTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/InfoTxt").GetComponent<Text>();
        IncreaseTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/IncreaseTxt").GetComponent<Text>();
        ConfirmBtn = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/ConfirmBtn").GetComponent<Button>();
        LvBGImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/LvBGImg").GetComponent<Image>();
        LvProgressImg = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/LvProgress").GetComponent<Image>();
        CostTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/ConfirmBtn/CostTxt").GetComponent<Text>();
        UpgradeTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/ConfirmBtn/UpgradeTxt").GetComponent<Text>();
        LvTxt = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem/LvBGImg/LvTxt").GetComponent<Text>();
        // The template needs a DiamondUpgradeItemCom component. GetNewItem places every clone
        // under the template's parent, which is Grid.
        itemPrefab = transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/UpgradeItem").GetComponent<DiamondUpgradeItemCom>();
    }
}
