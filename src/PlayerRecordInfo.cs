using System.Collections.Generic;

/// <summary>
/// The play record: times, videos, check-ins, rating and tutorials. Dates start at now, so a
/// first start shows no offline reward.
/// </summary>
public class PlayerRecordInfo : BaseSaveInfo {
    public int rewardVideoWatchedNum;
    public string lastWatchADTime;
    public int watchVideoNumToday;
    public string installGameDate;
    public string lastLeaveGameDate;
    public string lastOpenGameDate;
    public string lastSignupDate;
    public int signupDays;
    public float lastOpenGameTime;
    public float lastLeaveGameTime;
    public bool hasRateUs;
    public string nextRateUsDate;
    public bool hasNotification;
    public List<int> tutorialRecord;

    public override void InitDefault() {
        string now = TimeUtils.GetDateTimeStr();
        lastWatchADTime = now;
        installGameDate = now;
        lastLeaveGameDate = now;
        lastOpenGameDate = now;
        // The first rating prompt comes a day after the install.
        nextRateUsDate = TimeUtils.GetDateTimeStr(System.DateTime.Now.AddDays(1));
        lastSignupDate = "";
        hasNotification = true;
        tutorialRecord = new List<int>();
    }
}
