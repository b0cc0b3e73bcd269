/*
 * Decides which reward-video buttons the GamePanel shows. The constructor subscribes to game
 * events and creates one RewardVideoEvent per button type; Dispose unsubscribes. Customers leaving
 * for empty stock or a full queue add timestamps to one-minute windows, and a stock count over 50
 * sets a flag. Each OnUpdate prunes the windows and shows at most one new button, in priority
 * order: quick produce, quick sell, more persons, quick coin. Then it refreshes every event. Click
 * events go to the matching entry's Click.
 */
using CFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardVideoEventHandler
{
    public List<RewardVideoEvent> allEvents = new List<RewardVideoEvent>();
    /// <summary>
    /// Time.time of each leave for empty stock during roughly the last minute.
    /// </summary>
    private List<float> outOfSellInLastMin = new List<float>();
    /// <summary>
    /// Time.time of each leave for a full queue during roughly the last minute.
    /// </summary>
    private List<float> fullQueueInLastOneMin = new List<float>();
    private GamePanel panel;

    public const int MAX_BUFF_COUNT = 4;
    /// <summary>
    /// The window count must exceed this limit, so with 1 at least two leaves are needed.
    /// </summary>
    public const int OUT_OF_SELL_LIMIT_NUM = 1;
    public const int FULL_QUEUE_LIMIT_NUM = 1;
    public const float DURATION_SEC = 45f;
    public const float QUICK_COIN_DURATION = 45f;
    private bool tooMuchStock=false;

    public RewardVideoEventHandler(GamePanel pnl)
    {
        panel = pnl;
        InitEvents();
        InitDatas();
    }




    private void InitDatas()
    {
        allEvents.Add(new RewardVideoEvent(panel, eRewardVideoEventType.MorePersonVideo, DURATION_SEC, QUICK_COIN_DURATION, true));
        allEvents.Add(new RewardVideoEvent(panel, eRewardVideoEventType.QuickProduceVideo, DURATION_SEC, QUICK_COIN_DURATION, true));
        allEvents.Add(new RewardVideoEvent(panel, eRewardVideoEventType.QuickSellVideo, DURATION_SEC, QUICK_COIN_DURATION, true));
        allEvents.Add(new RewardVideoEvent(panel, eRewardVideoEventType.QuickCoinVideo, -1, QUICK_COIN_DURATION, false));
    }
    private void InitEvents()
    {
        EvtDispatcher.AddListener(Events.OnShopStockNumChange, OnStockNumChange);
        EvtDispatcher.AddListener(Events.OnLeaveBecauseNoGoods, OnNoGoods);
        EvtDispatcher.AddListener(Events.OnLeaveBecauseFullQueue, OnFullQueue);

        EvtDispatcher.AddListener(Events.OnQuickProduce, OnClickProduce);
        EvtDispatcher.AddListener(Events.OnQuickSell, OnClickSell);
        EvtDispatcher.AddListener(Events.OnQuickCoin, OnClickCoin);
        EvtDispatcher.AddListener(Events.OnMorePerson, OnClickMorePerson);
    }
    private void DisposeEvents()
    {
        EvtDispatcher.RemoveListener(Events.OnShopStockNumChange, OnStockNumChange);
        EvtDispatcher.RemoveListener(Events.OnLeaveBecauseNoGoods, OnNoGoods);
        EvtDispatcher.RemoveListener(Events.OnLeaveBecauseFullQueue, OnFullQueue);

        EvtDispatcher.RemoveListener(Events.OnQuickProduce, OnClickProduce);
        EvtDispatcher.RemoveListener(Events.OnQuickSell, OnClickSell);
        EvtDispatcher.RemoveListener(Events.OnQuickCoin, OnClickCoin);
        EvtDispatcher.RemoveListener(Events.OnMorePerson, OnClickMorePerson);
    }
    public void Dispose()
    {
        DisposeEvents();
    }
    /// <summary>
    /// Linear lookup that throws for a type InitDatas did not add.
    /// </summary>
    private RewardVideoEvent GetVideoEvent(eRewardVideoEventType t)
    {
        for (var i = 0; i < allEvents.Count; i++)
        {
            if (allEvents[i].type == t)
            {
                return allEvents[i];
            }
        }
        throw new Exception("Not found type:" + t.ToString());
    }
    private void OnClickProduce(object[] args)
    {
        GetVideoEvent(eRewardVideoEventType.QuickProduceVideo).Click();
    }
    private void OnClickSell(object[] args)
    {
        GetVideoEvent(eRewardVideoEventType.QuickSellVideo).Click();
    }
    private void OnClickCoin(object[] args)
    {
        GetVideoEvent(eRewardVideoEventType.QuickCoinVideo).Click();
    }
    private void OnClickMorePerson(object[] args)
    {
        GetVideoEvent(eRewardVideoEventType.MorePersonVideo).Click();
    }
    private float GetLastShownTime(eRewardVideoEventType t)
    {
        return GetVideoEvent(t).lastShownSec;
    }
    private float GetLastClickedTime(eRewardVideoEventType t)
    {
        return GetVideoEvent(t).lastClickedSec;
    }
    private float GetLastHideTime(eRewardVideoEventType t)
    {
        return GetVideoEvent(t).lastHideSec;
    }
    public void OnUpdate()
    {


        // At most one expired entry is dropped per list per call; timestamps are appended in time
        // order, so three expired ones take three updates to clear.
        for (int i = 0; i < fullQueueInLastOneMin.Count; i++)
        {
            if (Time.time - fullQueueInLastOneMin[i] > 60f)
            {
                fullQueueInLastOneMin.RemoveAt(i);
                break;
            }
        }
        for (int i = 0; i < outOfSellInLastMin.Count; i++)
        {
            if (Time.time - outOfSellInLastMin[i] > 60f)
            {
                outOfSellInLastMin.RemoveAt(i);
                break;
            }
        }

        // The else-if chain shows only the highest-priority button that may show, even when
        // several could.
        if (GetShownEventNum() < MAX_BUFF_COUNT)
        {
            if (CanShowQuickProduce())
            {
                // The stock flag is reset when its button appears, so one high-stock report gives
                // one button.
                tooMuchStock=false;
                AddBtn(eRewardVideoEventType.QuickProduceVideo);
            }
            else if (CanShowQuickSell())
            {
                AddBtn(eRewardVideoEventType.QuickSellVideo);
            }
            else if (CanShowMorePerson())
            {
                AddBtn(eRewardVideoEventType.MorePersonVideo);
            }
            else if (CanShowQuickCoin())
            {
                AddBtn(eRewardVideoEventType.QuickCoinVideo);
            }
        }

        for (int i = 0; i < allEvents.Count; i++)
        {
            allEvents[i].Refresh();
        }
    }
    private int GetShownEventNum()
    {
        var count = 0;
        allEvents.ForEach(e =>
        {
            if (e.state == RewardVideoEvent.eRewardVideoState.Show)
            {
                count++;
            }
        });
        return count;
    }

    private void AddBtn(eRewardVideoEventType t)
    {
        GetVideoEvent(t).ShowBtn();
    }
    private bool CanShowQuickProduce()
    {
        return GetVideoEvent(eRewardVideoEventType.QuickProduceVideo).CanShow() && !GameStatic.quickProduce
            && (outOfSellInLastMin.Count > OUT_OF_SELL_LIMIT_NUM || tooMuchStock);
    }
    private bool CanShowQuickSell()
    {
        return GetVideoEvent(eRewardVideoEventType.QuickSellVideo).CanShow()
            && !GameStatic.quickSell && fullQueueInLastOneMin.Count > FULL_QUEUE_LIMIT_NUM;
    }
    private bool CanShowMorePerson()
    {
        return GetVideoEvent(eRewardVideoEventType.MorePersonVideo).CanShow();
    }
    private bool CanShowQuickCoin()
    {
        return GetVideoEvent(eRewardVideoEventType.QuickCoinVideo).CanShow();
    }
    private void OnNoGoods(object[] args)
    {
        float now = Time.time;
        outOfSellInLastMin.Add(now);
    }
    private void OnStockNumChange(object[] args)
    {
        // args[2] is read as the stock count; 51 or more sets the flag, and only the quick-produce
        // button clears it.
        if ((int)args[2] > 50)
        {
            tooMuchStock=true;
        }
    }
    private void OnFullQueue(object[] args)
    {
        float now = Time.time;
        fullQueueInLastOneMin.Add(now);
    }


}
