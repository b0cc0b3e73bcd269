/*
 * Tutorial step that shows a text in the info box and finishes when the player taps to continue.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShowInfoTutorial : BaseTutorial
{
    public ShowInfoTutorial(string infoTxt, TutorialPanel pnl):base(pnl)
    {
      this.txt = infoTxt;
    }

    public string txt;

    public override bool IsFinish()
    {
      return isFinish;
    }

    public override void Start()
    {
      panel.ShowInfoTxt(txt);
      panel.ShowInfoContainer();
      panel.AddTapContinueCb(OnTap);
    }

    private void OnTap(){
      isFinish = true;
      Mgr.audioMgr.PlayClickSound();
    }

    public override void Exit()
    {
      panel.ShowInfoContainer(false);
      // This removes the same handler Start added, so a tap during a later step does not reach
      // this one.
      panel.RemoveTapContinueCb(OnTap);
    }
}
