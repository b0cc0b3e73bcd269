/*
 * Runs a commander and its soldiers through a cycle of states. GoToBirthPoint walks it in
 * (ComingIn), and Update snaps it onto birthPoint and switches to Wait. A click in Wait opens the
 * SignupPanel, whose callback calls GoingOut, and on reaching targetPoint the commander destroys
 * itself. Each walk also starts an async loop that releases team members one at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;

public class CommanderCom : MonoBehaviour
{
  public NavMeshAgent agent;
  public Animator anim;
  public GameObject shineEff;
  public Transform targetPoint;
  public Transform birthPoint;
  public eArmyState state;
  public List<SoliderCom> team;
  public ClickableSoliderCom clickSolider;

  private void Awake() => this.agent = this.GetComponent<NavMeshAgent>();

  private void Start()
  {
  }

  private void Update()
  {
    if (this.state == eArmyState.ComingIn)
    {
      // Arrival means within 0.1 on the horizontal plane (DistanceXZ); the pose is then snapped
      // exactly onto birthPoint.
      if (this.transform.position.DistanceXZ(this.birthPoint.position) >= 0.1f)
        return;
      this.transform.position = this.birthPoint.position;
      this.transform.rotation = this.birthPoint.rotation;
      this.StartWait();
    }
    else
    {
      if (this.state != eArmyState.GoOut || this.transform.position.DistanceXZ(this.targetPoint.position) >= 0.1f)
        return;
      this.clickSolider?.SetClickable(true, false);
      this.Dead();
    }
  }

  public void GoToBirthPoint()
  {
    this.shineEff.SetActive(false);
    this.anim.SetTrigger("Walk");
    this.state = eArmyState.ComingIn;
    this.agent.SetDestination(this.birthPoint.position);
    this.MoveArmyToBirth();
  }

  public void StartWait()
  {
    this.state = eArmyState.Wait;
    this.anim.SetTrigger("Idle");
    this.shineEff.SetActive(true);
    EvtDispatcher.Trigger(Events.OnSignupReady);
  }

  public void OnClick(Vector3 pos)
  {
    if (this.state != eArmyState.Wait)
      return;
    SignupPanel panel = Mgr.uiMgr.Add<SignupPanel>(true);
    EvtDispatcher.Trigger(Events.OnClickSignup);
    // The callback is set after Add returns, so GoingOut runs only when the panel invokes
    // commanderCb.
    panel.commanderCb = () => this.GoingOut();
  }

  public void GoingOut()
  {
    this.clickSolider?.SetClickable(true, false);
    this.shineEff.SetActive(false);
    this.state = eArmyState.GoOut;
    this.anim.SetTrigger("Walk");
    this.agent.SetDestination(this.targetPoint.position);
    this.MoveArmyToTarget();
  }

  /// <summary>
  /// Fire-and-forget async void that never checks state: with a team of 3, the soldiers start
  /// moving at 1.5, 2.5 and 3.5 s, even if the commander has changed state meanwhile.
  /// </summary>
  private async void MoveArmyToBirth()
  {
    await Task.Delay(1500);
    int index = 0;
    while (index < this.team.Count)
    {
      // A destroyed member ends the loop, so no later member is released.
      if (this.team[index] == null || this.team[index].gameObject == null)
        return;
      this.team[index].gameObject.SetActive(true);
      this.team[index].GoToBirth();
      await Task.Delay(1000);
      index++;
    }
  }

  private async void MoveArmyToTarget()
  {
    await Task.Delay(1500);
    int index = 0;
    while (index < this.team.Count)
    {
      if (this.team[index] == null || this.team[index].gameObject == null)
        return;
      this.team[index].gameObject.SetActive(true);
      this.team[index].GoToTarget();
      await Task.Delay(1000);
      index++;
    }
  }

  public void Dead() => UnityEngine.Object.Destroy(this.gameObject);
}
