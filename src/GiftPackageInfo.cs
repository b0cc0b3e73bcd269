/*
 * Saves two lists indexed by gift pack id: whether each pack was bought and the date-time string
 * of when its icon was shown. Both lists grow on demand, so ids are used directly as list
 * positions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GiftPackageInfo : BaseSaveInfo {
    public List<bool> boughtPacks;
    public List<string> shownTimes;

    public override void InitDefault() {
        boughtPacks = new List<bool>();
        shownTimes = new List<string>();
    }

    public void BuyPacket(int id) {
        // Pads the list up to the id; e.g. with Count 1 and id 3, it adds false, false, true.
        if (boughtPacks.Count <= id) {
            for (int i = boughtPacks.Count; i <= id; i ++) {
                boughtPacks.Add(i == id);
            }
        } else {
            boughtPacks[id] = true;
        }
    }

    public bool HasBoughtPacket(int id) {
        if (boughtPacks.Count <= id) return false;
        return boughtPacks[id];
    }

    public void ShowGiftPackIcon(int id) {
        if (shownTimes.Count <= id) {
            for (int i = shownTimes.Count; i <= id; i ++) {
                // Padding entries get an empty string, which HasShownGiftPack treats as not shown.
                shownTimes.Add(i == id ? TimeUtils.GetDateTimeStr() : "");
            }
        } else {
            // Each call overwrites the earlier timestamp with the current time.
            shownTimes[id] = TimeUtils.GetDateTimeStr();
        }
    }

    public bool HasShownGiftPack(int id) {
        if (shownTimes.Count <= id) {
            return false;
        }
        return !String.IsNullOrEmpty(shownTimes[id]);
    }

    public DateTime GetGiftPackShownTime(int id) {
        if(shownTimes.Count <= id) {
            // With no record, the current time is returned, so the time elapsed since showing
            // reads as zero.
            return DateTime.Now;
        }
        if (!String.IsNullOrEmpty(shownTimes[id])) {
            return TimeUtils.GetDateTime(shownTimes[id]);
        }
        return DateTime.Now;
    }

}
