using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A thief walks to his spot and steals there, then leaves after stealSec. A tap on him offers
/// the catch reward and sends him off.
/// </summary>
public class ThiefCom : MonoBehaviour {
    public float stealSec = 8f;

    private NavMeshAgent agent;
    private Vector3 target;
    private bool arrived;
    private float arriveTime;

    private void Awake() {
        agent = GetComponent<NavMeshAgent>();
    }

    public void GoSteal(Vector3 pos) {
        target = pos;
        agent.SetDestination(pos);
    }

    private void Update() {
        if (!arrived) {
            if (transform.position.DistanceXZ(target) < 0.5f) {
                arrived = true;
                arriveTime = Time.time;
                EvtDispatcher.Trigger(Events.OnThiefSuccess, this);
            }
        } else if (Time.time - arriveTime > stealSec) {
            Destroy(gameObject);
        }
    }

    public void OnClick(Vector3 pos) {
        Mgr.uiMgr.Add<RewardVideoGiftPanel>(true).SetType(eRewardVideoEventType.CatchThiefVideo);
        Destroy(gameObject);
    }
}
