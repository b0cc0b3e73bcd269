/*
 * Moves one soldier with a NavMeshAgent. Toward birthPoint, Update snaps it onto that pose once
 * within 0.1 horizontally; after GoToTarget it walks to targetPoint and destroys itself there.
 */
using UnityEngine;
using UnityEngine.AI;

public class SoliderCom : MonoBehaviour
{
  public NavMeshAgent agent;
  public Transform targetPoint;
  public Transform birthPoint;
  private bool gotoBirth;

  private void Awake()
  {
    this.agent = this.GetComponent<NavMeshAgent>();
    // gotoBirth starts true, so until GoToTarget is called, Update treats birthPoint as the
    // destination to snap to.
    this.gotoBirth = true;
  }

  public void GoToBirth()
  {
    if (this.agent != null)
      this.agent.SetDestination(this.birthPoint.position);
    this.gotoBirth = true;
  }

  private void Update()
  {
    if (this.gotoBirth)
    {
      if (this.transform.position.DistanceXZ(this.birthPoint.position) >= 0.1f)
        return;
      this.transform.position = this.birthPoint.position;
      this.transform.rotation = this.birthPoint.rotation;
    }
    else
    {
      if (this.transform.position.DistanceXZ(this.targetPoint.position) >= 0.1f)
        return;
      Object.Destroy(this.gameObject);
    }
  }

  public void GoToTarget()
  {
    this.gotoBirth = false;
    this.agent.SetDestination(this.targetPoint.position);
  }
}
