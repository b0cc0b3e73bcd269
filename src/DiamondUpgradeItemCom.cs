/*
 * Represents one row of the diamond upgrade list: it holds the row's texts, icon, progress bar and
 * upgrade button. Clicks are reported by invoking onClickCallback with diamondType, and the owning
 * panel sets both of these. Start attaches the click listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DiamondUpgradeItemCom:MonoBehaviour
{
    public Text lvTxt;
    public Text diamondCostTxt;
    public Text infoTxt;
    public Text increaseTxt;
    public Button upgradeBtn;
    public Image diamondImg;
    public UGUIProgressBarCom progressBar;
    public eDiamondType diamondType;
    public Action<eDiamondType> onClickCallback;
    public GameObject fullLvIconGo;
    private void Start()
    {
        upgradeBtn.onClick.AddListener(OnClick);
    }

    public void SetIcon(string name)
    {
        diamondImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, name);
    }
    
    private void OnClick()
    {
        onClickCallback?.Invoke(diamondType);
    }

    /// <summary>
    /// At full level the upgrade button is hidden and the full-level icon is shown in its place;
    /// false reverses both.
    /// </summary>
    public void SetIsFullLv(bool flag)
    {
        fullLvIconGo.SetActive(flag);
        upgradeBtn.gameObject.SetActive(!flag);
    }

    void Update()
    {
        
    }
}
