/*
 * Shows a confirmation dialog for unlocking one shop. SetId loads the shop's icon, name and coin
 * price. Yes is enabled only when the player has enough coins and the current town allows the
 * unlock. Coin-change events re-evaluate that, and Close removes the listener and the mask added
 * in Init.
 */
using CFramework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public class SingleShopUnlockPanel : UIObject
{
    public SingleShopUnlockPanelCom m_panel;
    private int id;
    private BigInteger unlockCost;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<SingleShopUnlockPanelCom>();
        InitEvents();
        Mgr.uiMgr.AddMask(this);
    }

    private void InitEvents()
    {
        m_panel.YesBtn.onClick.AddListener(OnClickUnlock);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        
        EvtDispatcher.AddListener(Events.OnCoinChange,OnCoinChange);
    }
    
    /// <summary>
    /// Must follow Init, because it writes through m_panel. The text uses either the unlock format
    /// or the cannot-unlock format, filled with the shop name.
    /// </summary>
    public void SetId(int _id)
    {
        id = _id;
        ShopModel model = SaveStatic.GetShopModelById(id);
        Debug.Log(model.GetIcon());
        m_panel.IconImg.sprite = (Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, model.GetIcon()));
        unlockCost = model.GetUnlockCostBigInt();

        string infoFormat = SaveStatic.CurrentTownCanUnlockShop(id) ? Mgr.localizationMgr.GetStr("SingleShopUnlockPanelUnlock")  : Mgr.localizationMgr.GetStr("SingleShopUnlockPanelCantUnlock");
            
        string infoString = string.Format(infoFormat, model.GetName());
        
        this.m_panel.InfoTxt.text = infoString;
        this.m_panel.CoinTxt.text = unlockCost.GetNumStr();
        m_panel.YesBtn.interactable = SaveStatic.HasEnoughCoin(unlockCost) && SaveStatic.CurrentTownCanUnlockShop(id);
    }

    private void OnClickUnlock()
    {
        // Both conditions are checked again before spending. The analytics name joins town id and
        // shop id: town 2 and shop 5 give Data_UnlockShop_2_5.
        if (SaveStatic.HasEnoughCoin(unlockCost) &&  SaveStatic.CurrentTownCanUnlockShop(id))
        {
            SaveStatic.SetCoin(SaveStatic.GetCoin() - unlockCost);
            SaveStatic.UnlockShop(id);
            Mgr.uiMgr.Close<SingleShopUnlockPanel>();
            var townId = SaveStatic.GetCurrentTownInfo().id.ToString();
            Mgr.analyMgr.Event("Data_UnlockShop_"+townId+"_"+id);

        }
    }

    private void OnClickClose()
    {
        Mgr.uiMgr.Close<SingleShopUnlockPanel>();
    }

    private void OnCoinChange(object[] args)
    {
        m_panel.YesBtn.interactable = SaveStatic.HasEnoughCoin(unlockCost) && SaveStatic.CurrentTownCanUnlockShop(id);
    }

    public override void Close()
    {
        EvtDispatcher.RemoveListener(Events.OnCoinChange,OnCoinChange);
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }
}
