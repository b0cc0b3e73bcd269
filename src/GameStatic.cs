/*
 * Static game-wide modifiers read by the getters below. ResetState restores only sellPrePerson and
 * the two quick flags; it leaves the double-profit flags and the three multipliers unchanged.
 */
using UnityEngine;

public class GameStatic {
    public static int sellPrePerson = 1;
    public static bool quickSell = false;
    public static bool quickProduce = false;
    public static bool timedDoubleProfit = false;
    public static float produceVideoTimePlus = 1;
    public static float sellVideoTimePlus = 1;
    public static float personWalkSpeedPlus = 1;
    public static bool vipDoubleProfit = false;

    public static void ResetState() {
        sellPrePerson = 1;
        quickSell = false;
        quickProduce = false;
    }

    public static int GetProfitMulti() {
        // Yields 1, 2, or 4 when both flags are set.
        return (timedDoubleProfit ? 2 : 1) * (vipDoubleProfit ? 2 : 1);
    }

    public static int GetSellPrePerson() {
        return sellPrePerson;
    }

    public static float GetPersonWalkSpeed() {
        return 3.5f * personWalkSpeedPlus;
    }

    public static float GetQuickProduceSec() {
        // For example, a produceVideoTimePlus of 1.5 gives 90 seconds.
        return 60 * produceVideoTimePlus;
    }

    public static float GetQuickSellSec() {
        return 60 * sellVideoTimePlus;
    } 
}
