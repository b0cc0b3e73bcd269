/*
 * Moves a ship at constant speed through the routers waypoints, releases persons at the end, then
 * retraces the waypoints and destroys itself. PlayAndCreatePerson starts a run; currentIndex equal
 * to routers.Count marks the release phase, and runBack reverses the step direction. Turning
 * toward motion pauses from the turn-around until the return index reaches routers.Count - 3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 走到某个点，释放人物之后，回家
/// </summary>
public class ShipCom : MonoBehaviour
{
    public int sumPersonNum;
    public int currentPersonNum = 0;
    int currentIndex = 0;
    public List<Transform> routers = new List<Transform>();
    public float speed = 5;
    private bool runBack = false;
    private float releasePersonGap = 1;
    private float lastReleasePersonTime;

    public Transform personReleasePoint;

    public bool startPlay = false;

    private bool cantTurnRound = false;

    Vector3 lastPos = Vector3.zero;

    void Start()
    {
        lastPos = transform.position;
    }

    void Update()
    {
        if (startPlay)
        {
            if (currentIndex != routers.Count)
            {
                if (UnityExtension.DistanceXZ(routers[currentIndex].position, transform.position) < 1)
                {
                    // With 5 routers, the forward pass reaches indices 0 to 4, and then index 5
                    // starts the release; on the way back, reaching 3 sets index 2 and restores
                    // turning, and reaching 0 gives -1 and destruction.
                    currentIndex += runBack ? -1 : 1;

                    if(runBack && currentIndex == routers.Count - 3)
                    {
                        cantTurnRound = false;
                    }

                    if(currentIndex == -1 && runBack)
                    {
                        runBack = false;
                        startPlay = false;
                        Destroy(this.gameObject);
                    }

                }
                else
                {
                    transform.position += (routers[currentIndex].position - transform.position).normalized * speed * Time.deltaTime;
                }
            }
            else
            {
                if (currentPersonNum != sumPersonNum)
                {
                    // lastReleasePersonTime starts at 0, so the first person usually comes at
                    // once, and later ones come more than a second apart.
                    if (Time.time - lastReleasePersonTime > releasePersonGap)
                    {
                        lastReleasePersonTime = Time.time;
                        ReleasePerson();
                    }
                }
                else
                {
                    runBack = true;
                    cantTurnRound = true;
                    // Points back at the last waypoint, which is already within 1 unit, so the
                    // next frame steps to the one before it.
                    currentIndex--;
                }
            }

            if (UnityExtension.DistanceXZ(transform.position, lastPos) > 0.02f && !cantTurnRound)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation,
                    Quaternion.LookRotation(transform.position - lastPos), 5 * Time.deltaTime);
                lastPos = transform.position;
            }
        }
    }


    public void PlayAndCreatePerson(int n)
    {
        currentIndex = 0;
        startPlay = true;
        sumPersonNum = n;
    }

    void ReleasePerson()
    {
        currentPersonNum++;
         EvtDispatcher.Trigger(Events.OnCreatePersonAtPos, personReleasePoint.position, ePersonComeFrom.Ship);
    }

}
