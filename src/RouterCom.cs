/*
 * Marks a waypoint in a route graph, listing neighboring routers, an optional shop, thief standing
 * points and a radius for picking random nearby positions. In the editor it draws red links to
 * neighbors, an icon named after its type, and a blue line to the shop when the type is Shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouterCom : MonoBehaviour
{
    public BaseShopCom shop;
    
    public eRouterType routerType;

    //接近球的半径，溜达的时候使用
    public float radius;

    /// <summary>
    /// 周围的路由点
    /// </summary>
    public List<RouterCom> nearRouters = new List<RouterCom>();

    public List<Transform> thiefStandingPoints = new List<Transform>();

    private void OnDrawGizmos()
    {
        //画点之间的链接
        for (var i = 0; i < nearRouters.Count; i++)
        {
            Debug.DrawLine(transform.position, nearRouters[i].transform.position, Color.red);
        }



        Gizmos.DrawIcon(transform.position, routerType.ToString() + ".png");

        if (routerType == eRouterType.Shop && shop != null)
        {
            Debug.DrawLine(transform.position, shop.transform.position, Color.blue);
        }
    }

    /// <summary>
    /// 获取这个点附近的一个点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandomPosInRadius()
    {
        return RandomUtils.GetRandomVector3InCircle(transform.position, radius);
    }

}
