/*
 * Town unlock panel. Init announces that the panel is open, loads every town model, builds one row
 * per town and listens for coin changes. Each row's state depends on which towns are unlocked and
 * which one is current. A locked town whose predecessor is unlocked is marked buyable and
 * remembered. OnClickBuy spends coins on that town, switches to it and closes the panel.
 */
using System.Collections.Generic;
using System.Numerics;
using CFramework;
using UnityEngine;
using UnityEngine.UI;

public class TownUnlockPanel : UIObject
{
    public TownUnlockPanelCom m_panel;
    public override void Init()
    {
        base.Init();

        m_panel = m_go.GetComponent<TownUnlockPanelCom>();
        EvtDispatcher.Trigger(Events.OnUnlockTownPanelOpen);
        allTowns.AddRange(SaveStatic.GetAllTownModels());
        InitData();
        InitEvents();
        Mgr.uiMgr.AddMask(this);
    }

    private List<TownModel> allTowns = new List<TownModel>();
    private void InitData(){
      // lastMulti holds the previous town's profit multiplier, so each row shows the ratio to it.
      // A previous value of 2 and a current value of 6 give x3, and the first town is divided by
      // 1.
      float lastMulti = 1f;
      for(int i=0; i<allTowns.Count; i++){
        if(i != 0){
           lastMulti = allTowns[i-1].GetProfitMulti();
        }
        GameObject g = GameObject.Instantiate(m_panel.itemPrefab.gameObject, m_panel.itemPrefab.transform.parent);
        g.SetActive(true);
        TownUnlockItemCom com = g.GetComponent<TownUnlockItemCom>();
        eTownUnlockState state = eTownUnlockState.Locked;
        if(allTowns[i].Unlocked()){
          state = eTownUnlockState.HasBought;
          // Among the unlocked towns, the one that matches the current town id is shown as in use.
          if(allTowns[i].GetId() == SaveStatic.GetCurrentTownId()){
            state = eTownUnlockState.Using;
          }
        }else{
          if(allTowns[i-1].Unlocked()){
            state = eTownUnlockState.Locked;
            // Stored for OnClickBuy and OnCoinChange. If several rows qualify, the last one wins.
            canBuyTownId = allTowns[i].GetId();
            canBuyItem = com;
          }else{
            state = eTownUnlockState.CantBuy;
          }
        }
        string townName = Mgr.localizationMgr.GetStr(allTowns[i].GetName()); 
        com.SetData(state, townName, allTowns[i].GetIconName(), allTowns[i].GetProfitMulti() / lastMulti, allTowns[i].GetUnlockCost(), OnClickBuy);
      }
    }

    private void InitEvents(){
      m_panel.CloseBtn.onClick.AddListener(OnClickClose);
      EvtDispatcher.AddListener(Events.OnCoinChange, OnCoinChange);
    }

    private int canBuyTownId;
    private TownUnlockItemCom canBuyItem;
    private void OnClickClose(){
      Mgr.uiMgr.Close<TownUnlockPanel>();
    }

    private void OnClickBuy(){
      BigInteger cost = allTowns[canBuyTownId].GetUnlockCost();
      // Coins are checked again when the button is clicked, and the cost is subtracted before the
      // town is switched and unlocked.
      if(SaveStatic.GetCoin() >= cost){
        SaveStatic.SetCoin(SaveStatic.GetCoin() - cost);
        SaveStatic.SetCurrentTownIdAndUnlock(canBuyTownId);
        Mgr.analyMgr.Event("Data_UnlockTown_" + canBuyTownId);
        OnClickClose();
      }
    }

    private void OnCoinChange(object[] args){
      // Only the buyable row reacts to coin changes; if there is no buyable row, nothing is
      // updated.
      if(canBuyItem != null){
        BigInteger cost = allTowns[canBuyTownId].GetUnlockCost();
        canBuyItem.buyBtn.interactable = SaveStatic.HasEnoughCoin(cost);
      }
    }

    public override void Close()
    {
        EvtDispatcher.RemoveListener(Events.OnCoinChange, OnCoinChange);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }

}
