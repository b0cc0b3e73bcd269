/*
 * Tutorial step that keeps the town camera on a target every frame and ends either on an event or,
 * for the timer event, after a countdown. Start hooks OnUpdate into the shared per-frame list and
 * OnEvt into the dispatcher. Exit removes both, so every Start needs a matching Exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CamFollowTutorial : BaseTutorial
{
    private Transform target;
    private Func<Transform> getTargetFunc;
    private Camera camera;
    private TownCom town;
    private Events evt;
    public CamFollowTutorial(Transform t, Events e, TutorialPanel pnl, Camera cam, float camAnimSec = 0.5f):base(pnl)
    {
      this.target = t; 
      this.camera = cam;
      this.evt = e; 
      this.town = GameObject.FindObjectOfType<TownCom>();
      // Field initializers run before this constructor body, so this value replaces the 0.5
      // default declared further down.
      this.cameraAnimSec = camAnimSec;
    }

    /// <summary>
    /// For a target that may not exist yet: it is looked up when the step starts.
    /// </summary>
    public CamFollowTutorial(Func<Transform> tgtFunc, Events e, TutorialPanel pnl, Camera cam, float camAnimSec = 0.5f):this((Transform)null, e, pnl, cam, camAnimSec)
    {
      // This is set after the chained constructor has stored a null target, and Start then fills
      // target from this function.
      this.getTargetFunc = tgtFunc;
    }

    private Vector3 cameraOffset = new Vector3(-30f, 40f, -30f);
    private Vector3 cameraAngle = new Vector3(40f, 45f, 0f);
    private float cameraSize = 25f;
    private float cameraAnimSec = 0.5f;

    public override void Start()
    {
      if(getTargetFunc != null){
        target = getTargetFunc();
      }
      panel.ShowMask(false);
      panel.ShowInfoContainer(false);
      if(SupportBehavior.inst != null){
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
      }
      EvtDispatcher.AddListener(evt, OnEvt);


    }

     private void OnUpdate(){
      if(town != null){
        town.ControlCam(target.position, true);
      }
      // With the timer event the step also ends by itself. For example, 0.5 seconds at 60 frames
      // per second counts down over about 30 frames.
      if(evt == Events.TimerAnimFinish){
        cameraAnimSec -= Time.deltaTime;
        if(cameraAnimSec <= 0){
          isFinish = true;
        }
      }
    }

    private void OnEvt(params object[] args){
        isFinish = true;
    }

    public override bool IsFinish()
    {

      return base.IsFinish();
    }

    public override void Exit()
    {
      if(SupportBehavior.inst != null){
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
      }
      EvtDispatcher.RemoveListener(evt, OnEvt);
      UnityEngine.Debug.Log("Exit!");
      base.Exit();
    }
}
