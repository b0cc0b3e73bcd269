/*
 * Cycles a shop between a random cooldown and a coin-showing state, and holds an assigned person
 * at its viewport. Start enters the cooldown, Update shows the coin once it elapses, and a click
 * while showing restarts the cooldown and raises OnClickMiniShop. A person within 0.3 of viewPort
 * takes its rotation, and after 2 seconds there GotoDead is called on them.
 */
using System;
using UnityEngine;

/// <summary>
///  迷你小店，冷却后冒金币，可以收进走到门口的人
/// </summary>
public class MiniShopCom : MonoBehaviour
{
    public float lastClickTime = 0;  // 上次进入CD的时间
    public float nextCDSec;  // 冷却多少秒之后再次弹出金币
    public GameObject coinSignGo;  //金币符号GameObject

    public eMiniShopState currentState;

    public bool hasPerson = false;

    public Transform viewPort;

    /// <summary>
    /// 这个东西是否开启了
    /// </summary>
    public bool isOpen => this.gameObject.activeSelf;

    void Start()
    {
        IntoCD();
    }

    void Update()
    {
        // 超过CD时间，显示coin
        if (Time.time - lastClickTime >= nextCDSec)
        {
            ShowCoin();
        }

        if(hasPerson && UnityExtension.DistanceXZ(person.transform.position, viewPort.position) < 0.3f)
        {
            person.transform.rotation = viewPort.rotation;
            // The countdown pauses while the person is out of range and resets to 2 for the next
            // one.
            personArrivedTime -= Time.deltaTime;

            if(personArrivedTime <= 0)
            {
                person.GotoDead();
                person = null;
                personArrivedTime = 2;
                hasPerson = false;
            }
        }
    }

    void IntoCD()
    {
        currentState = eMiniShopState.CD;
        lastClickTime = Time.time;
        // Example: 4 open shops give delta 6, so the cooldown falls between 21 and 41 seconds.
        var delta = (int)(SaveStatic.GetOpenShopNum() * 1.5f);
        nextCDSec = UnityEngine.Random.Range(15f + delta, 35f + delta);
        coinSignGo.SetActive(false);
    }

    void ShowCoin()
    {
        currentState = eMiniShopState.OnShow;
        coinSignGo.SetActive(true);
    }

    void OnClick(Vector3 pos)
    {
        if (currentState == eMiniShopState.OnShow)
        {
            IntoCD();

            EvtDispatcher.Trigger(Events.OnClickMiniShop, this.transform.position + new Vector3(0, 3, 0));
        }
    }

    BasePersonCom person ;
    float personArrivedTime = 2;


    public void WaitForPerson(BasePersonCom person)
    {
        this.person = person;
        hasPerson = true;
    }


}
