using System.Collections.Generic;
using UnityEngine;
using CFramework;

/// <summary>
/// The town controller, one per town scene: hands the shops their models, brings people in and
/// takes them out, and runs TownStartState while autoRun is on.
/// </summary>
public class TownCom : BaseFSMCom {
    public bool isInited;
    /// <summary>
    /// Off stops the town's own activity (new people, thieves, mini shops, sign-up), as the
    /// tutorials need.
    /// </summary>
    public bool autoRun = true;
    public GameObject signupGo;
    public ClickableSoliderCom clickSolider;
    public ThiefCom thiefCom;
    public List<RouterCom> routers = new List<RouterCom>();
    public List<GameObject> miniShops = new List<GameObject>();
    public List<BaseShopCom> shops = new List<BaseShopCom>();
    public PersonFactory personFactory;
    /// <summary>
    /// Hidden templates in the scene, copied when needed; the army's is named "Models".
    /// </summary>
    public GameObject thiefPrefab;
    public GameObject shipPrefab;
    public GameObject armyPrefab;
    public GameObject goldDeliverymanPrefab;

    public void Init() {
        foreach (BaseShopCom shop in shops) {
            shop.SetData(SaveStatic.GetShopModelById(shop.dataId));
        }
        RefreshForSell();
        EvtDispatcher.AddListener(Events.OnUnlockShop, OnUnlockShop);
        EvtDispatcher.AddListener(Events.OnCreatePersonAtPos, OnCreatePersonAtPos);
        EvtDispatcher.AddListener(Events.OnPersonArriveDeadPos, OnPersonArriveDeadPos);
        ChangeState(new TownStartState(this));
    }

    protected override void Update() {
        if (autoRun) {
            base.Update();
        }
    }

    private void OnDestroy() {
        EvtDispatcher.RemoveListener(Events.OnUnlockShop, OnUnlockShop);
        EvtDispatcher.RemoveListener(Events.OnCreatePersonAtPos, OnCreatePersonAtPos);
        EvtDispatcher.RemoveListener(Events.OnPersonArriveDeadPos, OnPersonArriveDeadPos);
    }

    /// <summary>
    /// Marks the closed shop that may be bought next: shops unlock in the town's order, each
    /// after the one before it.
    /// </summary>
    private void RefreshForSell() {
        List<ShopModel> models = SaveStatic.GetAllShopModels();
        foreach (BaseShopCom shop in shops) {
            int i = models.FindIndex(m => m.GetId() == shop.dataId);
            shop.SetForSell(!models[i].IsOpen() && SaveStatic.CurrentTownCanUnlockShop(shop.dataId)
                && (i == 0 || models[i - 1].IsOpen()));
        }
    }

    private void OnUnlockShop(object[] args) {
        int id = (int)args[0];
        foreach (BaseShopCom shop in shops) {
            if (shop.dataId == id) {
                shop.SetOpen(true);
            }
        }
        RefreshForSell();
    }

    private void OnCreatePersonAtPos(object[] args) {
        AddPerson((Vector3)args[0], (ePersonComeFrom)args[1]);
    }

    private void OnPersonArriveDeadPos(object[] args) {
        BasePersonCom p = (BasePersonCom)args[0];
        if (personFactory.activePersons.Contains(p)) {
            personFactory.DespawnNormalPerson(p);
        }
    }

    /// <summary>
    /// A customer at pos who knows every router and goes shopping in the open shops.
    /// </summary>
    public BasePersonCom AddPerson(Vector3 pos, ePersonComeFrom from) {
        BasePersonCom p = personFactory.SpawnNormalPerson(pos);
        p.comeFrom = from;
        p.hasArriveMinishop = false;
        foreach (RouterCom r in routers) {
            p.AddGoingToRouter(r);
        }
        foreach (BaseShopCom s in shops) {
            if (s.IsOpen()) {
                p.AddGoingToShop(s);
            }
        }
        p.GoShopping();
        return p;
    }

    /// <summary>
    /// A customer walks in at one of the town's exits.
    /// </summary>
    public void RandomAddPerson() {
        List<RouterCom> gates = routers.FindAll(r => r.routerType == eRouterType.Dead);
        AddPerson(gates[Random.Range(0, gates.Count)].GetRandomPosInRadius(), ePersonComeFrom.Normal);
    }

    /// <summary>
    /// A ship brings num customers.
    /// </summary>
    public void CreateMorePerson(int num) {
        GameObject ship = Instantiate(shipPrefab, shipPrefab.transform.parent);
        ship.SetActive(true);
        ship.GetComponent<ShipCom>().PlayAndCreatePerson(num);
    }

    /// <summary>
    /// A thief walks from an exit to a spot where thieves stand; null when the town has none.
    /// </summary>
    public ThiefCom CreateThief() {
        List<RouterCom> spots = routers.FindAll(r => r.thiefStandingPoints.Count > 0);
        List<RouterCom> gates = routers.FindAll(r => r.routerType == eRouterType.Dead);
        if (spots.Count == 0 || gates.Count == 0) {
            return null;
        }
        RouterCom spot = spots[Random.Range(0, spots.Count)];
        GameObject go = Instantiate(thiefPrefab, gates[Random.Range(0, gates.Count)].transform.position, Quaternion.identity);
        go.SetActive(true);
        ThiefCom thief = go.GetComponent<ThiefCom>();
        thief.GoSteal(spot.thiefStandingPoints[Random.Range(0, spot.thiefStandingPoints.Count)].position);
        return thief;
    }

    /// <summary>
    /// A gold deliveryman at his birth point; he destroys himself when he is back there.
    /// </summary>
    public GoldDeliverymanCom CreateGoldDeliveryman() {
        GameObject go = Instantiate(goldDeliverymanPrefab, goldDeliverymanPrefab.transform.parent);
        go.SetActive(true);
        return go.GetComponent<GoldDeliverymanCom>();
    }

    /// <summary>
    /// The army marches in to the sign-up area.
    /// </summary>
    public void ArmyComingIn() {
        GameObject army = Instantiate(armyPrefab, signupGo.transform);
        army.SetActive(true);
        CommanderCom commander = army.GetComponentInChildren<CommanderCom>();
        commander.clickSolider = clickSolider;
        commander.GoToBirthPoint();
    }

    public void ControlCam(Vector3 pos, bool instant) {
        ScreenControlCom screenCom = FindObjectOfType<ScreenControlCom>();
        if (screenCom != null) {
            screenCom.MoveCamToPos(pos, instant);
        }
    }

    public int GetActivePersonNum() {
        return personFactory.activePersons.Count;
    }

    public int GetNormalBirthPersonNum() {
        return personFactory.GetActivePersonNumOfType(ePersonComeFrom.Normal);
    }

    /// <summary>
    /// The people on their way out of town, who may stop at a mini shop.
    /// </summary>
    public List<BasePersonCom> GetAllIdlePersons() {
        return personFactory.activePersons.FindAll(p => p.IsGoingToDead());
    }

    public List<BasePersonCom> GetAllPersonNearBy(Vector3 pos, float radius) {
        return personFactory.activePersons.FindAll(p => p.transform.position.DistanceXZ(pos) < radius);
    }
}
