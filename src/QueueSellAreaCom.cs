/*
 * Runs a sell area where customers wait in a fixed line of queue slots before moving to a seller.
 * InitQueue builds the slots and seller positions once from the serialized transforms. Join fills
 * the first empty open slot, and CheckQueue reports the count as people reach their slots.
 * ServeNext hands the front person to a seller and moves everyone else up one slot.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class QueueSellAreaCom : BaseSellAreaCom
{
    [SerializeField]
    protected int maxQueueNum = 2;
    [SerializeField]
    protected List<Transform> queuePos = new List<Transform>();
    [SerializeField]
    protected List<Transform> sellerPos = new List<Transform>();
    [SerializeField]
    protected List<Transform> sellerTrans = new List<Transform>();
    protected List<BaseQueuePos> queue = new List<BaseQueuePos>();

    #region ApI

    public override void InitSellArea(int sid, int num, int qnum, float sec1, float sec2)
    {
        base.InitSellArea(sid, num, qnum, sec1, sec2);

        InitQueue();
    }

    #endregion

    #region functions

    protected virtual void InitQueue()
    {
        if(!hasInited)
        {
            hasInited = true;
            queue.Clear();
            sellers.Clear();
            for (int i = 0; i < queuePos.Count; i++)
            {
                // The test is inclusive, so maxQueueNum + 1 slots are built; e.g. the default 2
                // with five transforms builds slots 0, 1 and 2.
                if (maxQueueNum >= i)
                {
                    var p = new BaseQueuePos(queuePos[i]);
                    queue.Add(p);
                }
            }

            for (int i = 0; i < sellerPos.Count; i++)
            {
                // A seller starts open only if its index is below sellerNum and the area is open;
                // sellerTrans needs an entry for each sellerPos.
                bool open = sellerNum > i && isOpen;
                var s = new BaseSellPos(sellerPos[i], sellerTrans[i].gameObject, open);
                sellers.Add(s);
            }
        }
    }

    protected override void CheckQueue()
    {
        for (int i = 0; i < queue.Count; i ++)
        {
            if(!queue[i].HasArrive())
            {
                queue[i].CheckArrive();
                // The event fires once per slot, on the frame its person first arrives.
                if(queue[i].HasArrive())
                {
                    EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, GetCurrentQueueNum());
                }
            }
        }
    }

    public override void Join(BasePersonCom p)
    {
        // If every open slot is taken, the person is not added and only the count event fires.
        if (!IsFull())
        {
            for (int i = 0; i < queue.Count; i++)
            {
                if (queue[i].IsEmpty() && queue[i].IsOpen())
                {
                    queue[i].AddPerson(p);
                    return;
                }
            }
        }

        EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, GetCurrentQueueNum());
    }

    public override int GetCurrentQueueNum()
    {
        int num = 0;
        for(int i = 0; i < queue.Count; i ++)
        {
            // People still walking to their slot are not counted.
            if(!queue[i].IsEmpty() && queue[i].HasArrive())
            {
                num += 1;
            }
        }
        return num;
    }

    public override void SetMaxQueueNum(int n)
    {
        for (int i = 0; i < queue.Count; i++)
        {
            queue[i].SetOpen(n > i);
        }
    }

    #endregion
    public override bool IsFull()
    {
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].IsEmpty() && queue[i].IsOpen())
            {
                return false;
            }
        }
        return true;
    }

    public override bool IsEmpty()
    {
        for (int i = 0; i < queue.Count; i ++)
        {
            if (!queue[i].IsEmpty())
                return false;
        }

        for (int  i = 0; i < sellers.Count; i++)
        {
            if (!sellers[i].IsEmpty())
                return false;
        }

        return true;
    }

    /// <summary>
    /// Empty hook for subclasses to override.
    /// </summary>
    protected virtual void PlayServeAnim()
    {

    }

    protected override void ServeNext(BaseSellPos pos)
    {
        if(!queue[0].IsEmpty())
        {
            // The front person goes to the seller, then each later occupant steps forward one
            // slot; e.g. queue A, B, C becomes A at the seller and B, C, empty in the queue.
            pos.AddPerson(queue[0].MoveOutQueue());
        }

        for(int i = 0; i < queue.Count; i ++)
        {
            if(i + 1 <= queue.Count - 1 && !queue[i + 1].IsEmpty())
            {
                queue[i].AddPerson(queue[i + 1].MoveOutQueue());
            }
        }

        EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, GetCurrentQueueNum());
    }
}
