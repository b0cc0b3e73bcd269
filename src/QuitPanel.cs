/*
 * Quit dialog: the close and stay buttons both just close the panel, and leave quits the
 * application; Init adds a mask that Close removes before base cleanup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CFramework;

//退出游戏
public class QuitPanel : UIObject
{
    public QuitPanelCom m_panel;
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<QuitPanelCom>();
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.LeaveBtn.onClick.AddListener(OnClickLeave);
        m_panel.StayBtn.onClick.AddListener(OnClickClose);
        Mgr.uiMgr.AddMask(this);
    }
    private void OnClickClose()
    {
        Mgr.uiMgr.Close<QuitPanel>(true, false);
    }
    private void OnClickLeave()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
    public override void Close()
    {
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }
}
