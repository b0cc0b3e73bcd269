/*
 * Runs a pub-style sell area where each table is its own seat, so customers sit at a free open
 * table instead of standing in a line. Every frame ServeInPub checks whether seated customers have
 * reached their table, and each new arrival is added to waitServePos. A free open waiter is then
 * sent to the oldest entry, and when the waiter gets there the table moves to servingPos and a
 * progress bar starts. Once the table's serve time has passed, FinishServePos lets the customer
 * leave. InitQueue builds the table seats once, and SetShopModelLv repositions them, so InitQueue
 * has to run first.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Random = UnityEngine.Random;
using UnityEngine;

public class PubSellAreaCom : BaseSellAreaCom
{
    /// <summary>
    /// Tables whose waiter has arrived and whose serve timer is running; only these can finish in
    /// ServeInPub.
    /// </summary>
    protected List<PubSellPos> servingPos = new List<PubSellPos>();
    /// <summary>
    /// Tables whose customer has sat down and is still waiting for a waiter, oldest first; its
    /// count is what the queue-number event reports.
    /// </summary>
    protected List<PubSellPos> waitServePos = new List<PubSellPos>();
    public List<WaiterCom> waiters = new List<WaiterCom>();
    public List<Transform> tables = new List<Transform>();


    #region API

    public override void InitSellArea(int sid, int num, int qnum, float sec1, float sec2)
    {
        base.InitSellArea(sid, num, qnum, sec1, sec2);

        InitQueue();
    }

    public override void Update()
    {
        ServeInPub();
    }

    public override void SetMaxQueueNum(int n)
    {
        for(int i = 0; i < sellers.Count; i ++)
        {
            // Opens the first n tables and closes the rest, e.g. n = 2 with four tables leaves
            // tables 0 and 1 open.
            sellers[i].SetOpen(n > i);
        }
    }

    public override void SetServeSec(int id, float sec)
    {
        // Serve time is kept on the waiter and copied onto a table in WaiterCom.Serve, so a change
        // reaches a table the next time this waiter is sent out.
        waiters[id].SetServeSec(sec);
    }

    public override int GetCurrentQueueNum()
    {
        // Counts tables that hold a customer who is not yet being served, whether still walking or
        // waiting for a waiter; e.g. one walking, one waiting and one being served gives 2.
        int num = 0;
        for(int i = 0; i < sellers.Count; i ++)
        {
            if(!sellers[i].IsEmpty() && sellers[i].IsOpen() && !sellers[i].IsServing())
            {
                num += 1;
            }
        }
        return num;
    }

    public override void AddQuickSellEff(float sec)
    {
        for (int i = 0; i < waiters.Count; i++)
        {
            // The effect is parented to the waiter with zero local offset so it follows the waiter
            // as it walks.
            GameObject go = Mgr.effectMgr.CreateEffect("SpdUpEff", waiters[i].transform.position, true, sec);
            go.transform.SetParent(waiters[i].transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }
    }

    public override void SetOpenedSellerNum(int num)
    {
        sellerNum = num;
        RefreshSellers();
    }

    #endregion

    #region 

    public override void Join(BasePersonCom p)
    {
        // Seats the person at a randomly picked empty open table; the callback returns true after
        // seating and false for tables it passes over. If no open table is empty, the person is
        // not seated here.
        RandomUtils.RandomForeach<BaseSellPos>(sellers, pos => {
            if (pos.IsEmpty() && pos.IsOpen())
            {
                pos.AddPerson(p);
                return true;
            }
            return false;
        });
    }
    #endregion


    #region Functions

    protected void InitQueue()
    {
        // Runs only once per area: sellers is cleared and rebuilt with one PubSellPos per table,
        // using the table's child named ServePos as the spot where the waiter stands.
        if (!hasInited)
        {
            hasInited = true;
            sellers.Clear();
            for (int i = 0; i < tables.Count; i ++)
            {
                var p = new PubSellPos(tables[i].Find("ServePos"), tables[i], tables[i].gameObject, true);
                sellers.Add(p);
            }
            // The first sellerNum waiters take the area's open state and the rest are switched
            // off, the same rule RefreshSellers applies.
            for(int i = 0; i < waiters.Count; i++)
            {
                if(i < sellerNum)
                {
                    waiters[i].SetOpen(isOpen);
                }
                else
                {
                    waiters[i].SetOpen(false);
                }
            }
        }
    }

    protected override void RefreshSellers()
    {
        //tables
        base.RefreshSellers();

        for (int i = 0; i < waiters.Count; i++)
        {
            if(i < sellerNum)
            {
                // WaiterCom.SetOpen also activates or deactivates the waiter's GameObject, so
                // closed waiters vanish from the scene.
                waiters[i].SetOpen(isOpen);
            }
            else
            {
                waiters[i].SetOpen(false);
            }
        }
    }

    protected void ServeInPub()
    {
        if(!IsEmpty())
        {
            RandomUtils.RandomForeach<BaseSellPos>(sellers, pos=> {
                var p = (PubSellPos)pos;
                if (!p.IsEmpty() && p.IsOpen())
                {
                    // A customer who has just sat down is snapped into place with RefreshPos and
                    // added to waitServePos once, because later frames take the else branch.
                    if (!p.HasArrive()) 
                    {
                        p.CheckArrive();
                        if (p.HasArrive())
                        {
                            p.RefreshPos();
                            CallWaiter(p);
                        }
                    }
                    else
                    {
                        // Only tables in servingPos can finish, so a table still waiting for its
                        // waiter keeps its customer however long the wait is.
                        if(servingPos.Contains(p) && p.GetServeDuration() > p.GetServeSec())
                        {
                            FinishServePos(p);
                        }
                    }
                }
                
                return false;
            });
            // Runs after every table is checked, so waiters can pick up arrivals from this same
            // frame.
            RefreshWaiters();
        }
    }

    private void FinishServePos(PubSellPos pos)
    {
        // The table is removed from both lists first so that neither keeps a table whose customer
        // is leaving.
        servingPos.Remove(pos);
        waitServePos.Remove(pos);

        if (!pos.IsEmpty() && pos.IsOpen())
        {
            var p = pos.MoveOutQueue();
            // With no goods the customer goes shopping elsewhere and the leave event fires instead
            // of a sale; the sale event carries a point 2 units above the customer.
            if(hasNoGood)
            {
                p.GoShopping();
                EvtDispatcher.Trigger(Events.OnLeaveBecauseNoGoods, p);
            }
            else
            {
                EvtDispatcher.Trigger(Events.OnFinishSell, p, this, shopId, p.transform.position + new Vector3(0, 2, 0));
            }
        }
    }

    private void RefreshWaiters()
    {
        if(waitServePos.Count > 0)
        {
            // Hands the oldest waiting table to a free open waiter chosen at random, and the
            // callback returns true once it has done so.
            RandomUtils.RandomForeach<WaiterCom>(waiters, w => {
                if(w.IsFree() && w.IsOpen())
                {
                    PubSellPos target = null;
                    if (waitServePos.Count > 0)
                    {
                        target = waitServePos[0];
                    }
                    waitServePos.Remove(target);
                    // The waiter calls StartServe only when it reaches the table, so while it
                    // walks the table is in neither waitServePos nor servingPos.
                    w.Serve(target, StartServe);
                    EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, waitServePos.Count);
                    return true;
                }
                return false;
            });
        }
    }

    private void StartServe(PubSellPos pos)
    {
        // The Contains check stops a repeated callback from starting the same table twice.
        if (!servingPos.Contains(pos))
        {
            pos.StartServe();
            // The progress bar sits 3 units above the table and runs for the serve time the waiter
            // copied onto it.
            EvtDispatcher.Trigger(Events.OnCreateProgress, pos.posTrans, new Vector3(0, 3, 0), pos.GetServeSec());
            servingPos.Add(pos);
        }
    }

    protected override void CheckQueue()
    {
        // no queue in pub 
        EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, waitServePos.Count);
    }

    private void CallWaiter(PubSellPos pos)
    {
        waitServePos.Add(pos);
        EvtDispatcher.Trigger(Events.OnQueueNumChange, shopId, waitServePos.Count);
    }

    public void MoveOutPos(PubSellPos pos)
    {
        // Only empties the seat; the table stays in waitServePos or servingPos if it is there.
        pos.MoveOutQueue();
    }

    #endregion


    #region Public

    public override bool IsEmpty()
    {
        for (int i = 0; i < sellers.Count; i ++)
        {
            if (!sellers[i].IsEmpty())
                return false;
        }
        return true;
    }

    /// <summary>
    /// Closed tables do not count as space, so an area whose tables are all closed reports full.
    /// </summary>
    public override bool IsFull()
    {
        for(int i = 0; i < sellers.Count; i ++)
        {
            if(sellers[i].IsEmpty() && sellers[i].IsOpen())
            {
                return false;
            }
        }
        return true;
    }

    public override void SetShopModelLv(int lv, BaseSplitLevelShopCom sShop)
    {
        base.SetShopModelLv(lv, sShop);

        // sShop must be a PubSplitLevelShopCom, because the cast throws otherwise.
        var pSShop = (PubSplitLevelShopCom)sShop;

        // Tables that have an entry in the level's tablePos are moved there and opened, and the
        // rest are closed; servicePos needs as many entries as tablePos, and sellers needs one per
        // table.
        for (int i = 0; i < tables.Count; i ++)
        {
            if (i < pSShop.tablePos.Count)
            {
                tables[i].position = pSShop.tablePos[i].position;
                tables[i].rotation = pSShop.tablePos[i].rotation;
                Transform tr = tables[i].Find("ServePos");
                tr.position = pSShop.servicePos[i].position;
                tr.rotation = pSShop.servicePos[i].rotation;

                sellers[i].posTrans.position = tables[i].position;
                sellers[i].posTrans.rotation = tables[i].rotation;
                ((PubSellPos)sellers[i]).servePos.position = tr.position;
                ((PubSellPos)sellers[i]).servePos.rotation = tr.rotation;

                sellers[i].SetOpen(true);
            }
            else
            {
                sellers[i].SetOpen(false);
            }
            sellers[i].RefreshPos();
        }

        // waiterBirthPos needs an entry for every waiter. SetBirthPos already moves each waiter
        // there, and busy waiters also take the rotation and set a new path to their table.
        for(int i = 0; i < waiters.Count; i ++)
        {
            waiters[i].SetBirthPos(pSShop.waiterBirthPos[i].position);
            if (!waiters[i].IsFree())
            {
                waiters[i].transform.position = pSShop.waiterBirthPos[i].position;
                waiters[i].transform.rotation = pSShop.waiterBirthPos[i].rotation;

                waiters[i].RefreshTarget();
            }
        }
    }

    #endregion
}

public class PubSellPos : BaseSellPos
{
    public Transform servePos;

    public PubSellPos(Transform sp, Transform t, GameObject g, bool open) : base(t, g, open)
    {
        servePos = sp;
    }

    public Vector3 GetServePos()
    {
        return servePos.position;
    }
}
