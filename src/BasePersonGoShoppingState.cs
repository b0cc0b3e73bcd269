/*
 * On entering, picks a random open shop from the person's going-to list and sends the person
 * there; with no open shop it sends the person to a Dead router instead.
 */
using CFramework;
using UnityEngine;

public class BasePersonGoShoppingState : BaseState
{
    private BasePersonCom person;
    private BaseShopCom nextShop;
    public BasePersonGoShoppingState(BasePersonCom p)
    {
        this.person = p;

    }
    public override void Enter()
    {
        // The callback keeps the open shop it is handed and returns true for it.
        RandomUtils.RandomForeach(person.GetGoingtoShops(), s =>
        {
            if (s.IsOpen())
            {
                nextShop = s;
                return true;
            }
            return false;
        });
        // nextShop stays null when the list is empty or no listed shop is open.
        if (nextShop == null)
        {
            person.GotoDead();
        }
        else
        {
            person.GotoShop(nextShop);
        }
    }
    public override void Execute()
    {

    }
    public override void Exit()
    {
    }
}
