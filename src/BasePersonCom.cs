/*
 * Moves one person across the navmesh and holds the shops and routers that its states read. A
 * person's shops sit in two lists: shops it still means to visit and shops it has reached.
 * Shopping and going out are state objects handed to ChangeState of the BaseFSMCom base, and each
 * state steers the person through MoveTo. Agent speed is set again on Awake, on Reset, on every
 * MoveTo, and when an acceleration starts or ends. Acc doubles the speed for a set time, and
 * Update turns it off once that time has passed.
 */
using CFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BasePersonCom : BaseFSMCom
{
    public ePersonComeFrom comeFrom;
    [SerializeField]
    private List<BaseShopCom> goingToShops = new List<BaseShopCom>();
    [SerializeField]
    private List<BaseShopCom> arrivedShops = new List<BaseShopCom>();
    [SerializeField]
    private List<RouterCom> allRouters = new List<RouterCom>();
    [SerializeField]
    private UnityEngine.AI.NavMeshAgent agent;
    [SerializeField]
    private Transform meshRoot;
    private bool isDead = false;
    private Animator anim;
    public bool hasArriveMinishop;
    /// <summary>
    /// Time.time value at which the current acceleration ends; Acc sets it and Update compares
    /// against it.
    /// </summary>
    private float endAccSec;
    public GameObject accGo;
    public bool isAccing;
    protected override void Awake()
    {
        base.Awake();
        // The agent must be fetched before RefreshSpeed, which writes agent.speed.
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        accGo.SetActive(false);
        RefreshSpeed();
    }
    public void AddMesh(GameObject mesh)
    {
        mesh.transform.SetParent(meshRoot);
        mesh.transform.localScale = Vector3.one;
        mesh.transform.localRotation = Quaternion.identity;
        mesh.transform.localPosition = Vector3.zero;
        // GetComponent gives null when the mesh has no Animator, so anim can be null.
        this.anim=mesh.GetComponent<Animator>();
    }
    public void Reset()
    {
        // New lists replace the old ones, so lists handed out earlier by the getters keep their
        // old contents.
        goingToShops = new List<BaseShopCom>();
        arrivedShops = new List<BaseShopCom>();
        allRouters = new List<RouterCom>();
        StopCurrentState();
        RefreshSpeed();
    }
    protected virtual void OnDestroy()
    {
        StopCurrentState();
    }
    public List<BaseShopCom> GetArrivedShops()
    {
        return arrivedShops;
    }
    public List<BaseShopCom> GetGoingtoShops()
    {
        return goingToShops;
    }
    public void AddGoingToShop(BaseShopCom s)
    {
        if (!goingToShops.Contains(s))
        {
            goingToShops.Add(s);
        }
    }
    public void AddArrivedShop(BaseShopCom s)
    {
        // Removing the shop from the going-to list keeps BasePersonGoShoppingState from picking it
        // again.
        goingToShops.Remove(s);
        if (!arrivedShops.Contains(s))
        {
            arrivedShops.Add(s);
        }
    }
    public void MoveToMiniShop(MiniShopCom s)
    {
        hasArriveMinishop = true;
        MoveTo(s.viewPort.position);
    }
    public List<RouterCom> GetAllRouters()
    {
        return allRouters;
    }
    public void AddGoingToRouter(RouterCom r)
    {
        if (!allRouters.Contains(r))
        {
            allRouters.Add(r);
        }
    }
    public bool HasArrivedShop(BaseShopCom s)
    {
        return arrivedShops.Contains(s);
    }
    /// <summary>
    /// A second call while still accelerating moves the end time to now plus sec; the speed is
    /// doubled once and the doubling does not stack.
    /// </summary>
    public void Acc(float sec)
    {
        accGo.SetActive(true);
        endAccSec = Time.time + sec;
        isAccing = true;
        RefreshSpeed();
    }
    protected override void Update()
    {
        if (isDead)
        {
            return;
        }
        // Expiry is checked before base.Update, so the current state already runs at normal speed
        // in the frame where the acceleration ends.
        if (isAccing && endAccSec < Time.time)
        {
            isAccing = false;
            accGo.SetActive(false);
            RefreshSpeed();
        }
        base.Update();
    }
    /// <summary>
    /// GetSpeed is random on each call, so every refresh picks a new speed. With a walk speed of 3,
    /// the normal speed falls in 2.5 to 3.5, and while accelerating in 5 to 7.
    /// </summary>
    public void RefreshSpeed()
    {
        if (isAccing)
        {
            agent.speed = GetSpeed()*2;
        }
        else
        {
            agent.speed = GetSpeed();
        }
    }
    public bool MoveTo(Vector3 pos)
    {
        // A new walking speed, doubled while an acceleration lasts.
        RefreshSpeed();
        agent.SetDestination(pos);
        // NavMeshAgent can still be computing the path right after SetDestination, so false here
        // does not by itself mean the position is unreachable.
        return agent.hasPath;
    }
    public virtual float GetSpeed()
    {
        var s = GameStatic.GetPersonWalkSpeed();
        return UnityEngine.Random.Range(s - 0.5f, s + 0.5f);
    }
    public UnityEngine.AI.NavMeshAgent GetAgent()
    {
        return agent;
    }
    /// <summary>
    /// Linear search for the first Shop-type router tied to s; the router must have been added
    /// through AddGoingToRouter, or this throws.
    /// </summary>
    public RouterCom SearchRouterByShop(BaseShopCom s)
    {
        for (int i = 0; i < allRouters.Count; i++)
        {
            if (allRouters[i].routerType == eRouterType.Shop && allRouters[i].shop == s)
            {
                return allRouters[i];
            }
        }
        throw new Exception("No found router for the shop!");
    }
    public bool IsGoingToDead()
    {
        return GetCurrentState() is BasePersonGoToDeadState;
    }
    /// <summary>
    /// Each of these three calls builds a fresh state object, so no progress carries over from an
    /// earlier visit.
    /// </summary>
    public void GotoShop(BaseShopCom s)
    {
        ChangeState(new BasePersonGoToShopState(this, s));
    }
    public void GotoDead()
    {
        ChangeState(new BasePersonGoToDeadState(this));
    }
    public void GoShopping()
    {
        ChangeState(new BasePersonGoShoppingState(this));
    }
}
