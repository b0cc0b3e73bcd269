/*
 * Soldier that raises OnClickSignup and opens the SignupPanel while canClick is set; the panel's
 * callback turns clicking and both effects off once SaveStatic reports the signup reward was
 * taken.
 */
using System;
using UnityEngine;

public class ClickableSoliderCom : MonoBehaviour
{
  public bool canClick = true;
  public GameObject clickEff;
  public GameObject readyEff;

  private void Start()
  {
  }

  public void SetReadyEff(bool flag) => this.readyEff?.SetActive(flag);

  /// <summary>
  /// clickEff follows canClk, while readyEff is set separately.
  /// </summary>
  public void SetClickable(bool canClk, bool ready)
  {
    this.SetReadyEff(ready);
    this.canClick = canClk;
    this.clickEff?.SetActive(canClk);
  }

  private void OnClick(Vector3 pos)
  {
    if (!this.canClick)
      return;
    EvtDispatcher.Trigger(Events.OnClickSignup);
    Mgr.uiMgr.Add<SignupPanel>(true).commanderCb = this.OnClickCb;
  }

  private void OnClickCb()
  {
    if (!SaveStatic.HasGetSignupReward())
      return;
    this.SetClickable(false, false);
  }
}
