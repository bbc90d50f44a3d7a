/*
 * Lists the statistics that can be chosen for a short review. Members are numbered implicitly from
 * 0 in declaration order.
 */
using System;

namespace BabySleepTracker.Models.Db.StatsSettings
{
    public enum ShortReviewStatsTypeEnum
    {
        TotalSleepAndWake,
        TotalSleep,
        TotalDaySleep,
        AverageDaySleep,
        TotalNightSleep,
        AverageNightSleep,
        TotalWake,
        TotalDayWake,
        AverageDayWake,
        TotalNightWake,
        AverageNightWake,
        WakeAfterNight,
        WakeBeforeNight,
        WakeBetween1And2Sleep,
        WakeBetween2And3Sleep,
        AwakeningTime,
        NightSleepBegin,
        /// <summary>
        /// Obsolete members keep their places, because removing one would renumber all later
        /// members. For example, DaySleepCount is 18 only because NightEventsCount holds 17.
        /// </summary>
        [Obsolete]
        NightEventsCount,
        DaySleepCount,
        NightSleepCount,
        [Obsolete]
        TotalEventsCount,
        [Obsolete]
        DayEventsCount,
        [Obsolete]
        Average1DaySleepDuration,
        [Obsolete]
        Average2DaySleepDuration,
        [Obsolete]
        Average3DaySleepDuration,
        [Obsolete]
        Average1NightSleepDuration,
        [Obsolete]
        Average2NightSleepDuration,
        DaySleep1Duration,
        DaySleep2Duration,
        DaySleep3Duration,
        NightSleep1Duration,
        NightSleep2Duration,
        /// <summary>
        /// Start and duration members are interleaved here. Moving any of them to group them would
        /// change their numbers; DaySleep4Start, for example, is 35.
        /// </summary>
        DaySleep1Start,
        DaySleep2Start,
        DaySleep3Start,
        DaySleep4Start,
        DaySleep4Duration,
        DaySleep5Start,
        DaySleep5Duration,
        DaySleep6Start,
        DaySleep6Duration,
        NightSleep3Duration,
        NightSleep4Duration,
        NightSleep5Duration,
        NightSleep6Duration,
        WakeBetween3And4Sleep,
        WakeBetween4And5Sleep,
        WakeBetween5And6Sleep
    }
}
