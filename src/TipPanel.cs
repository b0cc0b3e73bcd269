using CFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short tip that closes itself after a set time.
/// </summary>
public class TipPanel : UIObject
{
    public TipPanelCom m_panel;
    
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
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.AddCbAfter(sec, CloseSelf);
        }
    }

    void CloseSelf()
    {
        Mgr.uiMgr.Close<TipPanel>();
    }
    
    public override void Close()
    { 
        base.Close();
    }

}
