/*
 * View component of the town unlock panel. Awake binds each field through a fixed child path and
 * replaces any value set in the inspector. itemPrefab is the template row that TownUnlockPanel
 * clones into the same grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownUnlockPanelCom : MonoBehaviour
{
  public Image BGImg;
  public ScrollRect DrawRootSRct;
  public Button CloseBtn;
  public Text TitleTxt;
  public Image ViewRootImg;
  public Text XIconTxt;
  public LayoutGroup GridLygp;
  public Image ProfitPlusBGImg;
  public Text ProfitTxt;
  public Text ProfitPlusTxt;
  public TownUnlockItemCom itemPrefab;

  // Awake is called when the script instance is being loaded.
  void Awake()
  {
    this.BGImg = this.transform.Find("BGImg").GetComponent<Image>();
    this.DrawRootSRct = this.transform.Find("Root/Middle/DrawRoot").GetComponent<ScrollRect>();
    // A missing or renamed child makes Find return null, and Awake then throws at GetComponent.
    this.CloseBtn = this.transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
    this.TitleTxt = this.transform.Find("Root/TopBar/TitleTxt").GetComponent<Text>();
    this.ViewRootImg = this.transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
    this.XIconTxt = this.transform.Find("Root/TopBar/CloseBtn/XIcon").GetComponent<Text>();
    this.GridLygp = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();
    // The three profit fields sit inside the item template, so they refer to the template and not
    // to the rows cloned from it.
    this.ProfitPlusBGImg = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TownUnlockItem/ProfitContainer/ProfitPlusBGImg").GetComponent<Image>();
    this.ProfitTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TownUnlockItem/ProfitContainer/ProfitTxt").GetComponent<Text>();
    this.ProfitPlusTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TownUnlockItem/ProfitContainer/ProfitPlusTxt").GetComponent<Text>();
    this.itemPrefab = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/TownUnlockItem/").GetComponent<TownUnlockItemCom>();
  }
}
