/*
 * Running state of a town. Enter reads the spawn rate and cap and fills the roads with people when
 * none are active. It then sets up the signup visuals and marks the town initialized, which
 * S1_GameScene polls before starting the game. Execute ticks once every 60 divided by
 * persons-per-minute seconds. Each tick refreshes the rate, sends idle people to free open mini
 * shops, refreshes signup, may spawn a thief, may make the soldier clickable and adds one person
 * while below the cap.
 */
using UnityEngine;
using System.Collections.Generic;

public class TownStartState : BaseState {
    TownCom town;
    float lastSearchTime;
    const float SEARCH_SHOP_CD = 0.1f;
    private int addPersonPreMin = 10;
    float lastAddPersonTime;
    private float addPersonCD;
    private int maxPersonInTown;
    private float thiefGap = 40;
    private float lastCreateThiefTime;

    public TownStartState(TownCom t) {
        town = t;
    }

    public override void Enter () {
        RefreshPersonCD();
        if (town.GetActivePersonNum() == 0) {
            InitAllPerson();
        }

        InitSignup();
        // Set last so everything above is ready before S1_GameScene.Update sees it.
        town.isInited = true;
    }
	
    public override void Execute() {
        // \u81ea\u52a8\u589e\u52a0\u4eba\u6570
        if (Time.time - addPersonCD >= lastAddPersonTime) {
            RefreshPersonCD();
            lastAddPersonTime = Time.time;
            RefreshPersonToMiniShop();
            InitSignup();
            // \u751f\u6210\u5c0f\u5077
            if (Time.time - lastCreateThiefTime > thiefGap && town.thiefCom == null) {
                thiefGap = Random.Range(-2f, 2f) + thiefGap;
                town.thiefCom = town.CreateThief();
                lastCreateThiefTime = Time.time;
            }

            if (!SaveStatic.HasGetSignupReward() && SaveStatic.GetSecToGetSignupReward() <= 0)
                town.clickSolider.SetClickable(true, true);

            if (town.GetNormalBirthPersonNum() < maxPersonInTown)
                town.RandomAddPerson();
        }
    }

    private void RefreshPersonCD() {
        addPersonPreMin = SaveStatic.GetCurrentPersonNum();
        // A per-minute count of 0 makes the gap infinite, so Execute stops ticking.
        addPersonCD = 60f / addPersonPreMin;
        maxPersonInTown = SaveStatic.GetMaxPersonInTown();
    }

    public void InitAllPerson() {
        for (int i = 0; i < town.routers.Count; i++) {
            RouterCom routerCom = town.routers[i];
            for (int j = 0; j < routerCom.nearRouters.Count; j++) {
                // Only Normal and Cross routers spawn people, one batch per link to a neighbour.
                if (routerCom.routerType == eRouterType.Normal || routerCom.routerType == eRouterType.Cross) {
                    Vector3 pos1 = routerCom.transform.position;
                    Vector3 pos2 = routerCom.nearRouters[j].transform.position;
                    // E.g. 40 per minute across 5 routers gives 40/5/2 = 4 people per link,
                    // floored by integer division and never below 1.
                    int personPreLine = Mathf.Max(1, addPersonPreMin / town.routers.Count / 2);
                    for (int k = 0; k < personPreLine; k++) {
                        Vector3 init = RandomUtils.GetRandomVector3InLine(pos1, pos2);
                        town.AddPerson(init, ePersonComeFrom.Ship);
                    }
                }
            }
        }
    }

    private void RefreshPersonToMiniShop() {
        List<BasePersonCom> persons = town.GetAllIdlePersons();
        List<MiniShopCom> miniShops = new List<MiniShopCom>();
        town.miniShops.ForEach((s) => { miniShops.Add(s.GetComponent<MiniShopCom>()); });
        for (int i = 0; i < persons.Count; i++) {
            // Each idle person not yet at a mini shop goes to the first open mini shop without a
            // person, and at most one shop is assigned per person.
            if (!persons[i].hasArriveMinishop) {
                for (int j = 0; j < miniShops.Count; j++) {
                    if (!miniShops[j].hasPerson && miniShops[j].isOpen) {
                        miniShops[j].WaitForPerson(persons[i]);
                        persons[i].MoveToMiniShop(miniShops[j]);
                        break;
                    }
                }
            }
        }
    }

    private void InitSignup() {
        // If the reward is taken, the army comes in only when no commander exists. Otherwise the
        // soldier is clickable, and its second argument is true only once the countdown reaches
        // zero.
        if (SaveStatic.CanShowSignup()) {
            town.signupGo.SetActive(true);
            if (SaveStatic.HasGetSignupReward()) {
                if (!HasCommander()) {
                    town.ArmyComingIn();
                    return;
                }
            } else {
                if (SaveStatic.GetSecToGetSignupReward() > 0) {
                    town.clickSolider.SetClickable(true, false);
                    return;
                } else {
                    town.clickSolider.SetClickable(true, true);
                    return;
                }
            }
        } else {
            town.signupGo.SetActive(false);
        }
    }

    private bool HasCommander() {
        // Scans the scene for commanders on every call, which happens every tick.
        return (GameObject.FindObjectsOfType<CommanderCom>().Length > 0);
    }

    public override void Exit() {

    }

}
