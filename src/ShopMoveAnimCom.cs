/*
 * Walks a worker's NavMeshAgent around a loop of waypoints once Play is called. On reaching a
 * waypoint it stops, copies the waypoint's rotation, starts any linked animation with DOPlay and
 * waits about that waypoint's delay. It then pauses those animations with DOPause and heads to the
 * next waypoint, wrapping back to the first. Stop only halts this loop, and Reset puts the agent
 * back on waypoint 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class WayPointEvent
{
    public int id;
    public GameObject anim;
}
public class ShopMoveAnimCom : BaseShopAnimCom
{
    public NavMeshAgent agent;
    public List<Transform> wayPoints = new List<Transform>();
    /// <summary>
    /// One wait per waypoint, indexed by currentWay, so it needs as many entries as wayPoints.
    /// </summary>
    public List<float> delaySecs = new List<float>();
    public List<WayPointEvent> events = new List<WayPointEvent>();
    public int currentWay;
    public float arrivedTime;
    public bool startPlay;
    public float nextRandWaitSec;
    public bool isOnTheWay=true;
    void Start()
    {
        // Starts in the waiting state, so after Play the agent first waits at its waypoint before
        // walking.
        nextRandWaitSec = delaySecs[0];
        isOnTheWay = false;
    }
    public void Update()
    {
        if (startPlay)
        {
            if (true == isOnTheWay)
            {
                // Arrival is within 0.1 units on the XZ plane.
                if (agent.transform.position.DistanceXZ(wayPoints[currentWay].position) < 0.1f)
                {
                    agent.isStopped = true;
                    agent.transform.rotation = wayPoints[currentWay].rotation;
                    for (int i = 0; i < events.Count; i++)
                    {
                        if (events[i].id == currentWay && events[i].anim != null)
                        {
                            events[i].anim.SendMessage("DOPlay", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    arrivedTime = Time.time;
                    // The wait varies by half a second either way: a delay of 3 gives between 2.5
                    // and 3.5 seconds.
                    nextRandWaitSec = Random.Range(delaySecs[currentWay] - 0.5f, delaySecs[currentWay] + 0.5f);
                    isOnTheWay = false;
                }

            }
            else
            {
                if (Time.time - arrivedTime > nextRandWaitSec)
                {
                    agent.isStopped = false;
                    for (int i = 0; i < events.Count; i++)
                    {
                        if (events[i].id == currentWay && events[i].anim != null)
                        {
                            events[i].anim.SendMessage("DOPause", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    currentWay++;
                    if (currentWay >= wayPoints.Count)
                    {
                        currentWay = 0;
                    }
                    isOnTheWay = true;
                    agent.SetDestination(wayPoints[currentWay].position);
                }
            }
        }
    }

    public override void Play()
    {
        startPlay = true;
        // Places the agent on the current waypoint; as in Reset, the agent is off meanwhile.
        agent.enabled = false;
        agent.transform.position = wayPoints[currentWay].position;
        agent.enabled = true;
    }

    public override void Stop()
    {
        startPlay = false;
    }
    public override void Reset()
    {
        agent.enabled = false;
        agent.transform.position = wayPoints[0].position;
        agent.enabled = true;
        currentWay = 0;
    }
}
