/*
 * Ties a waiting screen to the UI manager's mask: the mask is added on Init and closed on Close,
 * before the base close.
 */
using CFramework;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class WaitingPanel: UIObject
{
	public WaitingPanelCom m_panel;

	public override void Init()
	{
		base.Init();
		m_panel = m_go.GetComponent<WaitingPanelCom>();
		Mgr.uiMgr.AddMask(this);
	}

	public override void Close()
	{
		Mgr.uiMgr.CloseMask(this);
		base.Close();
	}
}
