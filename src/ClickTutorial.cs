/*
 * Tutorial step that cuts a hole in the mask over a scene object or a UI element and then waits
 * for a given event. Start resolves the target, computes its position, opens the hole and
 * registers OnUpdate and OnCallback. OnUpdate moves the hole every frame so that it follows the
 * target. The step finishes when the supplied predicate returns true for the event's arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClickTutorial : BaseTutorial
{
    public ClickTutorial(Events evtName, bool ui, Func<Transform> tgtFunc, TutorialPanel pnl, Func<object[], bool> evFunc):base(pnl)
    {
      evt = evtName; 
      this.evtFinishFunc = evFunc;
      this.getTargetFunc = tgtFunc;
      this.isUI = ui;
      this.showHand = true;
    }

    private Events evt;
    private Vector3 screenPosition;
    private Transform clickTarget;
    private ScreenControlCom screenCom;

    private Func<object[], bool> evtFinishFunc;
    private Func<Transform> getTargetFunc;

    private bool isUI;
    private bool showHand;
    public void CountScreenPosition(){
      float scale = Mgr.uiMgr.Get<GamePanel>().GetLocalScaleValue(); 
      Camera uiCam = Mgr.uiMgr.GetUICam(); 
      Camera sceneCam = Camera.main;
      if(uiCam != null && sceneCam != null){
          //calc to uicam
          Vector3 worldOffset = clickTarget.position + new Vector3(0f, 1.5f, 0f);
          Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(sceneCam, worldOffset);
          // The origin moves from the lower-left corner to the screen centre, and the next line
          // divides by the panel scale. On a 1080x1920 screen with scale 2, a point at (740, 960)
          // becomes (200, 0) and then (100, 0).
          screenPoint -= new Vector3(Screen.width/2f, Screen.height/2f, 0);
          screenPosition = screenPoint / scale;
      }else{
        // Without either camera the position is zero, which is the same value a point at the
        // screen centre gives above.
        this.screenPosition = Vector3.zero;
      }
    }
    public void CountUIPosition(){
      float scale = Mgr.uiMgr.Get<GamePanel>().GetLocalScaleValue(); 
      this.screenPosition = Mgr.uiMgr.Get<GamePanel>().GetScreenUIPos(clickTarget) * scale;
    }

    public override void Start()
    {
      clickTarget = getTargetFunc();
      if(isUI){
        CountUIPosition();
      }else{
        CountScreenPosition();
      }
      panel.SetTopLayer();
      
      screenCom = GameObject.FindObjectOfType<ScreenControlCom>();
      // The tutorial holds the camera until its finish callback gives it back; clicking is let
      // through for this step only, and Exit turns it off again.
      screenCom.ControlCam(true);
      screenCom.canClick = true;
      EvtDispatcher.AddListener(evt, OnCallback);
      panel.SetMaskHoleTo(this.screenPosition, showHand);
      if(SupportBehavior.inst != null){
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
      }
    }

    private void OnUpdate(){
        if(isUI){
          CountUIPosition();
        }else{
          CountScreenPosition();
        }
        panel.MoveHoleTo(this.screenPosition);
    }
    private void OnCallback(params object[] args){
        // Every matching event evaluates the predicate again, so a later event can also set
        // isFinish back to false.
        isFinish = evtFinishFunc(args);
    }
    public override bool IsFinish()
    {
      return isFinish;
    }
    public override void Exit()
    {
      panel.ShowMask();
      screenCom.canClick = false;
      if(SupportBehavior.inst != null){
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
      }
      EvtDispatcher.RemoveListener(evt, OnCallback);
    }
}
