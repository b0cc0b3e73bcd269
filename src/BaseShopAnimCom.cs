/*
 * Base for worker animations: Play, Stop and Reset throw unless a subclass overrides them, as
 * ShopMoveAnimCom does.
 */
using UnityEngine;

public class BaseShopAnimCom : MonoBehaviour
{
    public virtual void Play()
    {
        throw new System.NotImplementedException("No implement!");
    }

    public virtual void Stop()
    {
        throw new System.NotImplementedException("No implement!");
    }
    public virtual void Reset()
    {
        throw new System.NotImplementedException("No implement!");
    }
}
