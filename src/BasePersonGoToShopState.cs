/*
 * Runs a single shop visit as a small state machine. onTheWay walks to the shop's router.
 * onTheFrontOfDoor walks to a random wait spot of the sell area. There the person either joins the
 * queue (shopping) or turns back (goingOut) when the queue is full or stock is empty. After
 * returning to the router, control passes to BasePersonGoShoppingState to pick the next shop.
 */
using CFramework;
using System;
using UnityEngine;
using UnityEngine.Events;

public enum ePersonGoToShopState
{
    onTheWay,
    onTheFrontOfDoor,
    /// <summary>
    /// Execute has no case for shopping; that phase is left only through OnFinishSell.
    /// </summary>
    shopping,
    goingOut
}
public class BasePersonGoToShopState : BaseState
{
    private BasePersonCom person;
    private BaseShopCom shop;
    private RouterCom shopRouter;
    public ePersonGoToShopState currentState;
    private Vector3 waitPos;
    public BasePersonGoToShopState(BasePersonCom p, BaseShopCom s)
    {
        this.person = p;
        this.shop = s;
    }
    public override void Enter()
    {
        // Throws when the person holds no router for this shop.
        shopRouter = person.SearchRouterByShop(shop);
        person.MoveTo(shopRouter.transform.position);
        currentState = ePersonGoToShopState.onTheWay;
    }
    public override void Execute()
    {
        switch (currentState)
        {
            case ePersonGoToShopState.onTheWay:
                if (IsArrived(shopRouter.transform.position))
                {
                    GoIntoShop();
                }
                break;
            case ePersonGoToShopState.onTheFrontOfDoor:
                if (IsArrived(waitPos))
                {
                    StartShopOrGoOut();
                }
                break;
            case ePersonGoToShopState.goingOut:
                if (IsArrived(shopRouter.transform.position))
                {
                    GoOnShoping();
                }
                break;
        }
    }
    private bool IsArrived(Vector3 pos)
    {
        // Arrival radius is 1.5 units, measured with DistanceXZ.
        return person.transform.DistanceXZ(pos) < 1.5f;
    }
    private void GoIntoShop()
    {
        currentState = ePersonGoToShopState.onTheFrontOfDoor;
        BaseSellAreaCom sellArea = shop.GetSellArea();
        if (sellArea == null)
        {
            sellArea = shop.GetSellArea();
            if (sellArea == null)
            {
                throw new Exception("This shop have no sellArea!");
            }
        }
        waitPos = sellArea.GetRandomWaitPos();
        person.MoveTo(waitPos);
    }
    private void StartShopOrGoOut()
    {
        var sellArea = shop.GetSellArea();
        // The shop counts as visited even when the person turns back, so the next shop search
        // never retries it.
        person.AddArrivedShop(shop);
        // A full queue is checked before empty stock, and each reason raises its own event.
        // RewardVideoEventHandler and DragonCom also use these events.
        if (sellArea.IsFull())
        {
            currentState = ePersonGoToShopState.goingOut;
            person.MoveTo(shopRouter.transform.position);
            EvtDispatcher.Trigger(Events.OnLeaveBecauseFullQueue, person);
        }
        else if (shop.NoStockGoods())
        {
            currentState = ePersonGoToShopState.goingOut;
            person.MoveTo(shopRouter.transform.position);
            EvtDispatcher.Trigger(Events.OnLeaveBecauseNoGoods, person);
        }
        else
        {
            sellArea.Join(person);
            // The listener exists only while queued; it is removed in OnFinishSell for this person
            // or in Exit.
            EvtDispatcher.AddListener(Events.OnFinishSell, OnFinishSell);
            currentState = ePersonGoToShopState.shopping;
        }
    }
    private void OnFinishSell(object[] args)
    {
        // args[0] is the served person and args[2] the shop id; sales for other persons are
        // ignored.
        var p = (BasePersonCom)args[0];
        var shopId = (int)args[2];
        if (p == person)
        {
            if (shopId == shop.GetId())
            {
                currentState = ePersonGoToShopState.goingOut;
                person.MoveTo(shopRouter.transform.position);
            }
            else
            {
                // A finished sale for this person at a different shop id throws.
                throw new Exception("Not right shop! sid:" + shopId + " name:" + p.name);
            }
            EvtDispatcher.RemoveListener(Events.OnFinishSell, OnFinishSell);
        }
    }
    private void GoOnShoping()
    {
        // Changing state runs Exit, which removes any remaining OnFinishSell listener.
        person.GoShopping();
    }
    public override void Exit()
    {
        EvtDispatcher.RemoveListener(Events.OnFinishSell, OnFinishSell);
    }
}
