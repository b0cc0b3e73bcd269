/*
 * Saved hasBought flag, false by default.
 */
using UnityEngine;

public class NoADInfo : BaseSaveInfo {
    public bool hasBought;

    public override void InitDefault() {
        hasBought = false;
    }
}
