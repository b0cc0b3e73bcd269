/*
 * Tutorial step that runs a callback after a delay and then finishes.
 */
using System;
using UnityEngine;

public class DoSomethingTutorial : BaseTutorial
{
    Action callback;
    float delaySec = 0;
    public DoSomethingTutorial(Action cb, float dSec, TutorialPanel pnl):base(pnl){
      this.delaySec = dSec;
      this.callback = cb;
    }

    public override void Start(){
      DoCallback();
    }


    async void DoCallback(){
      // Seconds become whole milliseconds and are truncated, so 1.25 gives 1250. isFinish is set
      // only after the callback returns.
      await System.Threading.Tasks.Task.Delay((int)(delaySec*1000));
      callback();
      isFinish = true;
    }

    public override void Exit()
    {
      base.Exit();
    }

}
