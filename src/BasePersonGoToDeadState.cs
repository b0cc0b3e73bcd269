/*
 * Walks the person to a randomly chosen Dead-type router and raises OnPersonArriveDeadPos once the
 * person is within 1 unit of it.
 */
using CFramework;
using UnityEngine;

public class BasePersonGoToDeadState : BaseState
{
    private BasePersonCom person;
    private RouterCom deadRouter;
    public BasePersonGoToDeadState(BasePersonCom p)
    {
        this.person = p;
    }
    public override void Enter()
    {
        RandomUtils.RandomForeach(person.GetAllRouters(), (r) =>
        {
            if (r.routerType == eRouterType.Dead)
            {
                deadRouter = r;
                return true;
            }
            return false;
        });
        // The person's routers must include a Dead router; otherwise deadRouter is still null
        // here.
        person.MoveTo(deadRouter.transform.position);
    }
    public override void Execute()
    {
        // The event is raised on every Execute call while the person stays within range, not only
        // on the first one.
        if (Vector3.Distance(deadRouter.transform.position, person.transform.position) < 1.0f)
        {
            EvtDispatcher.Trigger(Events.OnPersonArriveDeadPos, person);
        }
    }
    public override void Exit()
    {
    }
}
