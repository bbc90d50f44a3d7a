/*
 * Lists the statistics a sleep list can show. Members take consecutive integer values from zero,
 * so each member's position fixes its number.
 */
using System;

namespace BabySleepTracker.Models.Db.StatsSettings
{
    public enum SleepListStatsTypeEnum
    {
        TotalSleepAndWake = 0,
        TotalSleep,
        TotalDaySleep,
        AverageDaySleep,
        TotalNightSleep,
        AverageNightSleep,
        TotalWake,
        /// <summary>
        /// Obsolete members stay in place because removing one would shift the number of every
        /// member after it.
        /// </summary>
        [Obsolete]
        AverageTotalWake,
        TotalDayWake,
        AverageDayWake,
        TotalNightWake,
        AverageNightWake,
        WakeAfterNight,
        WakeBeforeNight,
        AwakeningTime, //out of bed
        NightSleepBegin,//go to bed
        DaySleepCount,
        NightSleepCount,
        [Obsolete]
        NightSleepEventsCount,
        WakeBetween1And2Sleep,
        WakeBetween2And3Sleep,
        [Obsolete]
        DaySleepEventsCount
    }
}
