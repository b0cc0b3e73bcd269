/*
 * Walks a courier by NavMeshAgent to cargoPoint, where it idles with a shine effect, then back to
 * birthPoint, where it destroys itself. StartRun starts the trip, and Update detects both arrivals
 * by XZ distance. Clicking after arrival opens a reward-video panel whose callback starts the
 * return.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 金币点击器人
/// 从Idle动作，走动(Walk)
/// </summary>
public class GoldDeliverymanCom : MonoBehaviour
{
    public Transform cargoPoint;           //对方的点击点
    public Transform birthPoint;           //我方的初始点
    public NavMeshAgent agent;
    public bool arrived = false;
    public float arrivedTime = 0;
    public bool clicked = false;

    public Animator anim;
    public GameObject shineEff;



    void Start()
    {
        shineEff.SetActive(false);
    }

    public void StartRun()
    {
        RunTo(cargoPoint.position);
    }

    public void RunTo(Vector3 pos)
    {
        agent.SetDestination(pos);
        anim.SetTrigger("Walk");
        shineEff.SetActive(false);
    }

    Vector3 lastPos = Vector3.zero;

    public bool canClick = true;

    void Update()
    {
        if (!arrived)
        {
            // arrived is never reset, so the Idle trigger and the shine fire once per courier.
            if (UnityExtension.DistanceXZ(transform.position, cargoPoint.position) < 0.2f)
            {
                arrived = true;
                arrivedTime = Time.time;
                anim.SetTrigger("Idle");
                shineEff.SetActive(true);
            }
        }
        else
        {
            if (clicked)  //接近初始化,表示走回去了
            {
                if(UnityExtension.DistanceXZ(transform.position, birthPoint.position) < 1f)
                {
                    Destroy(this.gameObject);
                }
            }
        }

        // Turns toward any displacement over 0.02 since lastPos; at 60 fps the lerp factor 5 *
        // deltaTime is about 0.083 per frame.
        if(UnityExtension.DistanceXZ(transform.position,lastPos) > 0.02f)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation,
                Quaternion.LookRotation(transform.position - lastPos), 5 * Time.deltaTime);
            lastPos = transform.position;
        }
            
    }

    public void OnClick(Vector3 pos)
    {
        if (canClick && arrived && !clicked)
        {
            var rewardPanel = Mgr.uiMgr.Add<RewardVideoGiftPanel>(true);
            rewardPanel.SetType(eRewardVideoEventType.QuickCoinVideo);
            rewardPanel.SetCallback(OnClicked);
        }
    }

    void OnClicked(bool result)
    {
        // Set whatever the video result, so the courier returns either way; listeners receive the
        // result.
        clicked = true;
        EvtDispatcher.Trigger(Events.OnQuickCoin, result);

        RunTo(birthPoint.position);
    }
}
