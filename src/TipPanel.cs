using CFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short tip that closes itself after a set time.
/// </summary>
public class TipPanel : UIObject
{
    public TipPanelCom m_panel;
    private float closeTime;
    
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<TipPanelCom>();
    }

    /// <summary>
    /// Without a SupportBehavior instance no timer is set and the tip stays open until closed
    /// elsewhere.
    /// </summary>
    public void ShowNotification(string txt, float sec)
    {
        m_panel.NotificationTxt.text = txt;
        closeTime = Time.time + sec;
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.AddCbAfter(sec, CloseSelf);
        }
    }

    void CloseSelf()
    {
        // Only the latest tip's timer closes it; an earlier one, or one of a closed tip, does not.
        if (Mgr.uiMgr.Get<TipPanel>() == this && Time.time >= closeTime)
            Mgr.uiMgr.Close<TipPanel>();
    }
    
    public override void Close()
    { 
        base.Close();
    }

}
