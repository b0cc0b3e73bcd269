/*
 * Base tutorial step. Subclasses override Start and Exit and set isFinish, and IsFinish reports
 * that flag.
 */
using UnityEngine;

public class BaseTutorial
{
    public eTutorialType type;
    protected bool isFinish = false;
    public TutorialPanel panel;
    public BaseTutorial(TutorialPanel pnl){
      panel = pnl;
    }

    public virtual bool IsFinish(){
      return isFinish;
    }
    public virtual void Start(){
    }
    public virtual void Exit(){
    }
}
