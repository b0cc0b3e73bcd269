/*
 * View component of the town info panel. Awake binds every field through a fixed child path under
 * this object, so any value set in the inspector is replaced. TownInfoPanel reads CloseBtn and the
 * two template rows, infoAttributePrefab and shopInfoPrefab, which it clones. The other fields
 * reach into those templates or into the panel frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownInfoPanelCom : MonoBehaviour
{
  public Image BGImg;
  public ScrollRect DrawRootSRct;
  public Button CloseBtn;
  public Image ViewRootImg;
  public Text TitleTxt;
  public Text PanelTxt;
  public Text XIconTxt;
  public LayoutGroup GridLygp;
  public Image IconImg;
  public Text ProfitNotificationTxt;
  public Text ProfitTxt;
  public Text LvTxt;
  public Text StockNotificationTxt;
  public Text StockTxt;
  public Text QueueNumTxt;
  public Text QueueNumNotificationTxt;
  public Text AttributeNameTxt;

  public Text AttributeValueTxt;


  public ShopInfoAttributeItemCom infoAttributePrefab;
  public TownInfoShopItemCom shopInfoPrefab;

  // Awake is called when the script instance is being loaded.
  void Awake()
  {
    // Transform.Find returns null for a missing path, so renaming or moving any of these children
    // makes Awake throw at GetComponent.
    this.BGImg = this.transform.Find("BGImg").GetComponent<Image>();
    this.DrawRootSRct = this.transform.Find("Root/Middle/DrawRoot").GetComponent<ScrollRect>();
    this.CloseBtn = this.transform.Find("Root/TopBar/CloseBtn").GetComponent<Button>();
    this.ViewRootImg = this.transform.Find("Root/Middle/DrawRoot/ViewRoot").GetComponent<Image>();
    this.TitleTxt = this.transform.Find("Root/Middle/InfoContent/TitleTxt").GetComponent<Text>();
    this.PanelTxt = this.transform.Find("Root/Middle/InfoContent/PanelTxt").GetComponent<Text>();
    this.XIconTxt = this.transform.Find("Root/TopBar/CloseBtn/XIcon").GetComponent<Text>();
    this.GridLygp = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid").GetComponent<LayoutGroup>();
    // These six fields point into the shop template row itself, so they refer to the template and
    // not to the clones made from it.
    this.IconImg = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/IconImg").GetComponent<Image>();
    this.ProfitNotificationTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/ProfitNotificationTxt").GetComponent<Text>();
    this.ProfitTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/ProfitTxt").GetComponent<Text>();
    this.LvTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/LvContainer/LvTxt").GetComponent<Text>();
    this.StockNotificationTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/StockNotificationTxt").GetComponent<Text>();
    this.StockTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/StockTxt").GetComponent<Text>();
    this.QueueNumTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/QueueNumTxt").GetComponent<Text>();
    this.QueueNumNotificationTxt = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem/QueueNumNotificationTxt").GetComponent<Text>();
    // The two attribute texts also belong to the template row, in this case the attribute
    // template.
    this.AttributeNameTxt = this.transform.Find("Root/Middle/InfoContent/RightContent/Grid/AttributeItem/AttributeNameTxt").GetComponent<Text>();
    this.AttributeValueTxt = this.transform.Find("Root/Middle/InfoContent/RightContent/Grid/AttributeItem/AttributeValueTxt").GetComponent<Text>();
    // The templates are fetched as components of their own types, and TownInfoPanel reads the same
    // component type from each copy it makes.
    this.infoAttributePrefab = this.transform.Find("Root/Middle/InfoContent/RightContent/Grid/AttributeItem").GetComponent<ShopInfoAttributeItemCom>();
    this.shopInfoPrefab = this.transform.Find("Root/Middle/DrawRoot/ViewRoot/Grid/ShopInfoItem").GetComponent<TownInfoShopItemCom>();
  }
}
