/*
 * Town overview panel with five summary rows above one row per open shop. Init finds the view
 * component, subscribes RefreshInfos to coin, person, stock and queue events, and adds the UI
 * mask; Close undoes both. Each refresh reuses the rows already built and clones the template rows
 * only when more are needed. It then rewrites every text from SaveStatic and from the scene.
 */
using System;
using System.Collections.Generic;
using CFramework;
using UnityEngine;
using UnityEngine.UI;

public class TownInfoPanel : UIObject
{
    public TownInfoPanelCom m_panel;

    public override void Init()
    {
        base.Init();

        m_panel = m_go.GetComponent<TownInfoPanelCom>();

        // InitEvents needs m_panel, so it has to run after the component lookup.
        InitEvents();
        Mgr.uiMgr.AddMask(this);
    }

    private void InitEvents(){
      EvtDispatcher.AddListener(Events.OnCoinChange, RefreshInfos);
      EvtDispatcher.AddListener(Events.OnCreatePersonAtPos, RefreshInfos);
      EvtDispatcher.AddListener(Events.OnPersonArriveDeadPos, RefreshInfos);
      EvtDispatcher.AddListener(Events.OnShopStockNumChange, RefreshInfos);
      EvtDispatcher.AddListener(Events.OnQueueNumChange, RefreshInfos);
      m_panel.CloseBtn.onClick.AddListener(OnClickClose);
    }
    /// <summary>
    /// Removes exactly the five dispatcher listeners and the button handler that InitEvents added.
    /// </summary>
    private void DisposeEvents(){
      EvtDispatcher.RemoveListener(Events.OnCoinChange, RefreshInfos);
      EvtDispatcher.RemoveListener(Events.OnCreatePersonAtPos, RefreshInfos);
      EvtDispatcher.RemoveListener(Events.OnPersonArriveDeadPos, RefreshInfos);
      EvtDispatcher.RemoveListener(Events.OnShopStockNumChange, RefreshInfos);
      EvtDispatcher.RemoveListener(Events.OnQueueNumChange, RefreshInfos);
      m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
    }

    private void OnClickClose(){
      Mgr.audioMgr.PlayClickSound();
      Mgr.uiMgr.Close<TownInfoPanel>();    
    }

    public List<ShopInfoAttributeItemCom> attributes = new List<ShopInfoAttributeItemCom>();
    public List<TownInfoShopItemCom> shopInfos = new List<TownInfoShopItemCom>();
    /// <summary>
    /// The optional args parameter lets this method serve both as a dispatcher handler and as a
    /// direct call.
    /// </summary>
    public void RefreshInfos(object[] args = null){
      InitMainInfos();
      InitShopInfos();
    }
    private void InitMainInfos(){
      // The five attribute rows are created only once. Indexes 0 to 4 are fixed slots for the five
      // Refresh methods, in the order they are called below.
      if(attributes.Count == 0){
        for(int i=0; i<5; i++){
          GameObject g = GameObject.Instantiate(m_panel.infoAttributePrefab.gameObject);
          // Each clone goes under the template's own parent, so it sits in the same layout grid as
          // the template.
          g.transform.SetParent(m_panel.infoAttributePrefab.transform.parent);
          g.transform.localScale = Vector3.one;
          g.SetActive(true);
          attributes.Add(g.GetComponent<ShopInfoAttributeItemCom>());
        }
      }
      RefreshPersonNum();
      RefreshPersonComingSpeed();
      RefreshServeNum();
      RefreshQueueNum();
      RefreshProfit();
    }
    private void RefreshPersonNum(){
      ShopInfoAttributeItemCom att = attributes[0];
      att.SetAttributeName(Mgr.localizationMgr.GetStr("TownInfoPanelTownPerson"));
      // Counts the person components currently in the scene rather than reading a saved number.
      int personNum = UnityEngine.Object.FindObjectsOfType<BasePersonCom>().Length; 
      att.SetAttributeValue(personNum.ToString());
      att.SetIcon(eAttribute.Person, new Color(0.21f, 0.73f, 0.41f));

    }
    private void RefreshPersonComingSpeed(){
      ShopInfoAttributeItemCom att = attributes[1];
      att.SetAttributeName(Mgr.localizationMgr.GetStr("TownInfoPanelTownComingPerson"));
      int personNum = SaveStatic.GetCurrentPersonNum(); 
      att.SetAttributeValue(personNum.ToString());
      att.SetIcon(eAttribute.Person, new Color(0.92f, 0.36f, 0.04f));

    }
    private void RefreshServeNum(){
      ShopInfoAttributeItemCom att = attributes[2];
      att.SetAttributeName(Mgr.localizationMgr.GetStr("TownInfoPanelTownServePersonNum"));
      float servePersonNumPermin = SaveStatic.GetServePersonNumPermin();
      // Shows one decimal place, so 2.34 appears as 2.3, followed by a slash and the localized
      // word for minute.
      att.SetAttributeValue(servePersonNumPermin.ToString("0.0") + "/"+Mgr.localizationMgr.GetStr("CommonMin"));
      att.SetIcon(eAttribute.Person, new Color(0.98f, 0.67f, 0.12f));
    }
    private void RefreshQueueNum(){
      ShopInfoAttributeItemCom att = attributes[3];
      att.SetAttributeName(Mgr.localizationMgr.GetStr("TownInfoPanelTownQueuePersonNum"));
      int personNum = SaveStatic.GetCurrentPersonInQueue(); 
      att.SetAttributeValue(personNum.ToString());
      att.SetIcon(eAttribute.Person, new Color(0.21f, 0.73f, 0.41f));
    }
    private void RefreshProfit(){
      ShopInfoAttributeItemCom att = attributes[4];
      att.SetAttributeName(Mgr.localizationMgr.GetStr("TownInfoPanelTownProfit"));
      // Profit is formatted with StringUtils.GetNumStr, the same way the shop rows below are
      // formatted.
      string s = StringUtils.GetNumStr(SaveStatic.GetCurrentProfitPreMin());
      att.SetAttributeValue(s+"/"+Mgr.localizationMgr.GetStr("CommonMin"));
      att.SetIcon(eAttribute.Coin, new Color(0.98f, 0.67f, 0.12f));

    }

    private void InitShopInfos(){
      // One row per open shop: a shop opened after the first refresh gets its row then.
      for(int i=shopInfos.Count; i<SaveStatic.GetOpenShopNum(); i++){
        GameObject g = GameObject.Instantiate(m_panel.shopInfoPrefab.gameObject);
        g.transform.SetParent(m_panel.shopInfoPrefab.transform.parent);
        g.transform.localScale = Vector3.one;
        g.SetActive(true);
        shopInfos.Add(g.GetComponent<TownInfoShopItemCom>());
      }
      // This runs after the loop, so a row exists for every open shop by the time the rows are
      // filled.
      RefreshAllShops();
    }
    /// <summary>
    /// Fills the rows in the order of the open shops.
    /// </summary>
    public void RefreshAllShops(){
        List<ShopModel> models = SaveStatic.GetAllShopModels();
        int row = 0;
        // row advances only for open shops. With models open, closed, open, the two open shops
        // fill rows 0 and 1.
        for(int i=0; i<models.Count; i++){
          if(models[i].IsOpen()){
            ShopModel m = models[i];
            string sName = m.GetName();
            string profit = StringUtils.GetNumStr(m.GetCurrentProfit());
            string profitPermin = StringUtils.GetNumStr(SaveStatic.GetCurrentShopProfitPerminById(m.GetId()));
            string sLv = "Lv." + m.GetCurrentLv().ToString();
            string sStock = m.GetStock().ToString();
            // The queue text shows the current count over the maximum, for example 3/5.
            string sCoQueue = m.GetCurrentQueueNum().ToString() + "/" + m.GetCurrentMaxQueueNum().ToString();
            string icon = m.GetIcon();
            shopInfos[row++].SetData(sName, icon, profit, profitPermin,sLv, sStock, sCoQueue);
          }
        }
    }

    public override void Close()
    {
        // Closes the mask, then removes the listeners, then runs the base close, which is the
        // reverse of the setup order in Init.
        Mgr.uiMgr.CloseMask(this);
        DisposeEvents();

        base.Close();
    }

}
