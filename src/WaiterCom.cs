/*
 * Drives one pub waiter with a NavMeshAgent. Serve sends it to a table, and Update, once it gets
 * there, fires the arrival callback one time, waits out the serve time, then walks it back to its
 * birth position.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class WaiterCom : MonoBehaviour
{
    private Vector3 birthPos = Vector3.zero;
    public PubSellPos currentServingPos;
    public NavMeshAgent agent;
    public Action<PubSellPos> arriveCb;
    private float serveSec = 0;
    private bool isOpen = false;
    private bool isServing = false;
    private float startServeTime = 0;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    private void Start()
    {
        birthPos = transform.position; 
    }

    public void SetServeSec(float sec)
    {
        serveSec = sec;
    }

    public float GetServeSec() 
    { 
        return serveSec;
    }

    public void SetOpen(bool flag)
    {
        isOpen = flag;
        gameObject.SetActive(isOpen);
    }

    public bool IsOpen()
    {
        return isOpen;
    }

    private void Update()
    {
        // Arrival means being within 1.0 on the XZ plane, so differences in height are ignored.
        if (currentServingPos != null && UnityExtension.DistanceXZ(currentServingPos.GetServePos(), transform.position) < 1.0f)
        {
            if(isServing)
            {
                if (Time.time - startServeTime > currentServingPos.GetServeSec())
                {
                    isServing = false;
                    // Clearing the target makes IsFree true at once, so the waiter can take a new
                    // table while still walking home.
                    currentServingPos = null;
                    agent.SetDestination(birthPos);
                }
            }
            else
            {
                // The callback is cleared after one call, so the later frames spent at the table
                // only run the timer.
                arriveCb?.Invoke(currentServingPos);
                arriveCb = null;
                isServing = true;
                startServeTime = Time.time;
            }
        }
    }

    public void Serve(PubSellPos pos, Action<PubSellPos> cb)
    {
        currentServingPos = pos;
        // The waiter's own serve time is copied to the table, so the table's finish check and this
        // timer use the same value.
        currentServingPos.SetServeSec(serveSec);
        arriveCb = cb;
        agent.SetDestination(currentServingPos.GetServePos());
    }

    public bool IsFree()
    {
        return currentServingPos == null;
    }

    public void RefreshTarget()
    {
        if (currentServingPos != null)
        {
            agent.SetDestination(currentServingPos.GetServePos());
        }
    }

    public void SetBirthPos(Vector3 pos)
    {
        birthPos = pos;
        // Also teleports the waiter to the new position.
        transform.position = birthPos;
    }
}
