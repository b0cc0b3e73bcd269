/*
 * Reads and updates the saved PlayerRecordInfo through Mgr.saveMgr. It covers ad view counts,
 * install, open and leave timestamps, daily sign-in, the rate-us state and the notification flag.
 * Every method loads the record fresh, and each one that changes fields saves the record straight
 * back, so this class keeps no state between calls. Dates are stored as strings from
 * TimeUtils.GetDateTimeStr and parsed back with TimeUtils.GetDateTime. lastOpenGameTime and
 * lastLeaveGameTime instead hold float app time from TimeScaleStatic.
 */
using System;
using UnityEngine;

/// <summary>
/// 记录玩家经营状况
/// </summary>
public class PlayerStatic
{
    /// <summary>
    /// 记录观看过一次奖励广告
    /// </summary>
    public static void RecordWatchRewardAD()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // The lifetime total rises on every call, independent of the daily count below.
        save.rewardVideoWatchedNum++;

        // The count restarts with the first video of a calendar day after the last one watched.
        DateTime watchT = TimeUtils.GetDateTime(save.lastWatchADTime);
        // Only calendar dates are compared: a last view yesterday at 23:50 and a new one today at
        // 00:10 reset the count to 1.
        if (watchT.Date < DateTime.Now.Date)
        {
            save.watchVideoNumToday = 1;
        }
        else
        {
            save.watchVideoNumToday++;
        }
        // Written after the comparison; storing it first would always compare today with today.
        save.lastWatchADTime = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }

    /// <summary>
    /// 上次观看视频的时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetLastWatchADTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(save.lastWatchADTime);
    }

    /// <summary>
    /// 获取今天观看视频的次数
    /// </summary>
    /// <returns></returns>
    public static int GetTodayWatchRewardADCount()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return save.watchVideoNumToday;
    }


    public static int GetInstallDays()
    {
        var s = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // TimeSpan.Days drops the fractional day, so a span of 36 hours counts as 1.
        return TimeUtils.GetTimeSub(DateTime.Now, TimeUtils.GetDateTime(s.installGameDate)).Days;
    }

    public static void RecordLastLeaveGame()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }

    public static void RecordOpenGame()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.lastOpenGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }

    public static DateTime GetInstallGameDate()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(save.installGameDate);
    }

    /// <summary>
    /// 计算玩家离线时间 返回分钟
    /// </summary>
    /// <returns></returns>
    public static int GetOfflineMins()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        DateTime lastLeaveT = TimeUtils.GetDateTime(save.lastLeaveGameDate);
        // A stored leave time in the future, e.g. after the device clock is set back, gives 0
        // instead of a negative value.
        if (lastLeaveT > DateTime.Now)
        {
            return 0;
        }
        else
        {
            // The cast truncates, so 90.9 minutes returns 90.
            return (int)TimeUtils.GetTimeSub(lastLeaveT, DateTime.Now).TotalMinutes;
        }
    }

    /// <summary>
    /// 进行每日签到，检查是否能签到，能则进行存储
    /// </summary>
    public static bool Signup()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // A sign-in is allowed when no date is stored yet or when the stored date is before today.
        // signupDays is a running total and is not reset when a day is skipped.
        if (string.IsNullOrEmpty(save.lastSignupDate) || TimeUtils.GetDateTime(save.lastSignupDate).Date < DateTime.Now.Date)
        {
            save.lastSignupDate = TimeUtils.GetDateTimeStr();
            save.signupDays++;
            Mgr.saveMgr.Save<PlayerRecordInfo>(save);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取签到次数
    /// </summary>
    public static int GetSignupDays()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return save.signupDays;
    }

    /// <summary>
    /// 是否能签到
    /// </summary>
    public static bool CanSignup()
    {
        // Same condition as Signup but without writing; the two must stay in step.
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        if (string.IsNullOrEmpty(save.lastSignupDate))
        {
            return true;
        }
        else
        {
            return TimeUtils.GetDateTime(save.lastSignupDate).Date < DateTime.Now.Date;
        }
    }

    public static void SaveLoginTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.lastOpenGameDate = TimeUtils.GetDateTimeStr();
        // Stores both the wall-clock string and the app time, then marks the game as focused after
        // the save.
        save.lastOpenGameTime = MonoSingleton<TimeScaleStatic>.inst.GetAppTime();
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
        AppStatic.isFocusedGame = true;
    }

    public static void SaveLogoutTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        // Mirrors SaveLoginTime for leaving, and clears the focus flag.
        save.lastLeaveGameTime = MonoSingleton<TimeScaleStatic>.inst.GetAppTime();
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
        AppStatic.isFocusedGame = false;
    }

    /// <summary>
    /// 清除游戏记录在游戏开始时
    /// </summary>
    public static void ClearGameTime()
    {
        // Only the float app times are zeroed; the date strings stay.
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.lastLeaveGameTime = 0;
        save.lastOpenGameTime = 0;
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }

    /// <summary>
    /// 获取玩家离线时间
    /// </summary>
    public static TimeSpan GetOfflineTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        var leave = TimeUtils.GetDateTime(save.lastLeaveGameDate);
        var open = TimeUtils.GetDateTime(save.lastOpenGameDate);
        // Uses the stored leave and open dates. It reflects the latest gap only once an open has
        // been recorded after a leave.
        return TimeUtils.GetTimeSub(leave, open);
    }

    public static TimeSpan GetLastLeaveGameTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // Wraps the date's absolute ticks, i.e. the time since DateTime.MinValue, not a duration.
        return new TimeSpan(TimeUtils.GetDateTime(save.lastLeaveGameDate).Ticks);
    }

    public static TimeSpan GetLastOpenGameTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return new TimeSpan(TimeUtils.GetDateTime(save.lastOpenGameDate).Ticks);
    }

    /// <summary>
    /// 获取上次打开游戏的时间（RealtimeSince）进行离线计算
    /// </summary>
    public static float GetLastOpenTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return save.lastOpenGameTime;
    }

    /// <summary>
    /// 获取上次离开游戏的时间（RealtimeSince）进行离线计算
    /// </summary>
    public static float GetLastLeaveTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return save.lastLeaveGameTime;
    }

    public static void SetHasRateUs(bool flag)
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.hasRateUs = flag;
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }
    public static bool HasRateUs()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return save.hasRateUs;
    }

    /// <summary>
    /// 在该时间点前都不显示评分界面
    /// </summary>
    public static DateTime GetNextRateUsTime()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(save.nextRateUsDate);
    }

    public static void AddRateTimeAfterHour(float h)
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // h may be fractional: 0.5 sets the next allowed time 30 minutes from now.
        save.nextRateUsDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(h));
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }

    /// <summary>
    /// 是否开启本地通知
    /// </summary>
    public static bool HasNotification()
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return save.hasNotification;
    }

    public static void SetNotification(bool flag)
    {
        var save = Mgr.saveMgr.Load<PlayerRecordInfo>();
        save.hasNotification = flag;
        Mgr.saveMgr.Save<PlayerRecordInfo>(save);
    }
}
