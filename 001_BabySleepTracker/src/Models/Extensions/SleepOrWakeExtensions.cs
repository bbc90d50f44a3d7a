/*
 * Shorthands on sleeps and wakes of the diary list. A running sleep has no End yet: EndOrNow and
 * Duration then measure up to now in the app's time zone.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Extensions;

public static class SleepOrWakeExtensions
{
    public static bool IsDay(this ISleepOrWake item) => !item.IsNight;

    /// <summary>
    /// True for the items of the shown day, not those of the day before or planned ahead.
    /// </summary>
    public static bool IsPresent(this ISleepOrWake item) => item.TimeState == TimeStateEnum.Present;

    public static DateTimeOffset EndOrNow(this ISleepOrWake item) => item.End ?? TimeZoneHelper.Now();

    public static TimeSpan Duration(this ISleepOrWake item) => item.Start.GetDuration(item.EndOrNow());
}
