/*
 * UI panel that shows a tutorial hand. Init registers a mask with uiMgr, takes the
 * TutorialHandPanelCom from the panel object and routes its click, down and up events to the
 * public Action fields that callers assign. Close removes the mask before the base close.
 * WaveFromTo and Click place the hand and start DOTween loops on its container with -1 loops,
 * which repeat until killed.
 */
using UnityEngine;
using System;
using CFramework;
using DG.Tweening;

public class TutorialHandPanel : UIObject
{
    public TutorialHandPanelCom m_panel;

    public Action onClick, onClickDown, onClickUp;

    public override void Init()
    {
        base.Init();
        Mgr.uiMgr.AddMask(this);

        m_panel = m_go.GetComponent<TutorialHandPanelCom>();
        m_panel.evtTrigger.onPointerClick = OnClick;
        m_panel.evtTrigger.onPointerDown = OnPointerDown;
        m_panel.evtTrigger.onPointerUp = OnPointerUp;
    }

    public override void Close()
    {
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }

    public void WaveFromTo(Vector3 p1, Vector3 p2, LoopType loopType)
    {
        m_panel.handContainer.transform.localPosition = p1;
        // Moves the hand to p2 over 2 seconds. Yoyo returns to p1, while Restart jumps back to it.
        m_panel.handContainer.transform.DOLocalMove(p2, 2).SetLoops(-1, loopType);
    }

    public void Click(Vector3 p1)
    {
        m_panel.handContainer.transform.localPosition = p1;
        // Pulses the hand's scale toward 1.5 and back, one second each way.
        m_panel.handContainer.transform.DOScale(1.5f, 1).SetLoops(-1, LoopType.Yoyo);
    }

    public Vector3 GetHandPos()
    {
        return m_panel.handContainer.localPosition;
    }

    private void OnClick()
    {
        // The null-conditional call ignores events that have no handler assigned.
        onClick?.Invoke();
    }

    private void OnPointerDown()
    {
        onClickDown?.Invoke();
    }

    private void OnPointerUp()
    {
        onClickUp?.Invoke();
    }
}
