/*
 * Shorthands on sleeps and wakes of the diary list. A running sleep has no End yet: EndOrNow and
 * Duration then measure up to now in the app's time zone. With the Midnight day calculation an
 * item that crosses midnight is cut to its day (InputDate) for stats and reports.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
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

    public static bool IsPast(this ISleepOrWake item) => item.TimeState == TimeStateEnum.Past;

    public static bool IsFuture(this ISleepOrWake item) => item.TimeState == TimeStateEnum.Future;

    public static DateTimeOffset EndOrNow(this ISleepOrWake item) => item.End ?? TimeZoneHelper.Now();

    public static TimeSpan Duration(this ISleepOrWake item) => item.Start.GetDuration(item.EndOrNow());

    public static bool IsStartIn(this ISleepOrWake item, DateTime date) => item.Start.Date == date.Date;

    /// <summary>
    /// A running sleep ends on no day.
    /// </summary>
    public static bool IsEndIn(this ISleepOrWake item, DateTime date) => item.End?.Date == date.Date;

    public static bool IsCrossingMidnight(this ISleepOrWake item) => item.EndOrNow().Date != item.Start.Date;

    /// <summary>
    /// Midnight of InputDate for an item that began the day before, with the Midnight day calculation.
    /// </summary>
    public static DateTimeOffset StartWithCorrection(this ISleepOrWake item, SleepDayCalculationEnum dayCalculation) =>
        dayCalculation != SleepDayCalculationEnum.Midnight || item.Start.Date == item.InputDate.Date
            ? item.Start
            : new DateTimeOffset(item.InputDate.Date, item.Start.Offset);

    /// <summary>
    /// Midnight after InputDate for an item that ends the next day, with the Midnight day calculation.
    /// </summary>
    public static DateTimeOffset EndWithCorrection(this ISleepOrWake item, SleepDayCalculationEnum dayCalculation)
    {
        var end = item.EndOrNow();
        return dayCalculation != SleepDayCalculationEnum.Midnight || end.Date == item.InputDate.Date
            ? end
            : new DateTimeOffset(item.InputDate.Date.AddDays(1), end.Offset);
    }

    /// <summary>
    /// The duration within the item's day, by the day calculation of the settings.
    /// </summary>
    public static TimeSpan DurationForStats(this ISleepOrWake item) =>
        item.StartWithCorrection(AppPreferences.DayCalculation).GetDuration(item.EndWithCorrection(AppPreferences.DayCalculation));
}
