/*
 * Keeps five saved integer counters, each with a getter and an Add method that raises it by one
 * with no upper bound. InitDefault starts all five at 1 when PlayerStatic.GetInstallDays() returns
 * anything but 0, and at 0 on install day zero.
 */
using UnityEngine;

public class ADInfo : BaseSaveInfo {
    public int morePersonAdCount;
    public int quickProduceCount;
    public int quickSellCount;
    public int catchThiefCount;
    public int quickCoinCount;

    public override void InitDefault() {
        // One check sets all five counters together, so they always start equal.
        if (PlayerStatic.GetInstallDays() != 0) {
            morePersonAdCount = 1;
            quickProduceCount = 1;
            quickSellCount = 1;
            catchThiefCount = 1;
            quickCoinCount = 1;
        } else {
            morePersonAdCount = 0;
            quickProduceCount = 0;
            quickSellCount = 0;
            catchThiefCount = 0;
            quickCoinCount = 0;
        }
    }

    public int GetMorePersonCount() {
        return morePersonAdCount;
    }

    public int GetQuickProduceCount() {
        return quickProduceCount;
    }

    public int GetQuickSellCount() {
        return quickSellCount;
    }

    public int GetCatchThiefCount() {
        return catchThiefCount;
    }

    public int GetQuickCoinCount() {
        return quickCoinCount;
    }

    public void AddMorePersonCount() {
        morePersonAdCount ++;
    }

    public void AddQuickProduceCount() {
        quickProduceCount ++;
    }

    public void AddQuickSellCount() {
        quickSellCount ++;
    }
    public void AddCatchThiefCount() {
        catchThiefCount ++;
    }

    public void AddQuickCoinCount() {
        quickCoinCount ++;
    }
}
