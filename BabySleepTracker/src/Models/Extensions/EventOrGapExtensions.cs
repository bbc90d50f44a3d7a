/*
 * Shorthands on events and the gaps between them. An event without End is a moment: EndOrStart
 * then gives its start, and its duration is zero.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Extensions;

public static class EventOrGapExtensions
{
    public static DateTimeOffset EndOrStart(this IEventOrGap item) => item.End ?? item.Start;

    public static TimeSpan Duration(this IEventOrGap item) => item.Start.GetDuration(item.EndOrStart());

    public static bool IsPresent(this IEventOrGap item) => item.TimeState == TimeStateEnum.Present;

    public static bool IsPast(this IEventOrGap item) => item.TimeState == TimeStateEnum.Past;

    public static bool IsFuture(this IEventOrGap item) => item.TimeState == TimeStateEnum.Future;

    public static bool IsStartIn(this IEventOrGap item, DateTime date) => item.Start.Date == date.Date;

    /// <summary>
    /// An event without End ends on no day.
    /// </summary>
    public static bool IsEndIn(this IEventOrGap item, DateTime date) => item.End?.Date == date.Date;

    public static bool IsCrossingMidnight(this IEventOrGap item) => item.End.HasValue && item.End.Value.Date != item.Start.Date;

    /// <summary>
    /// Touching ranges count as intersecting, as in DateHelper.IsIntersected.
    /// </summary>
    public static bool IsIntersectedWith(this IEventOrGap item, DateTime start, DateTime end) =>
        DateHelper.IsIntersected(item.Start.DateTime, item.EndOrStart().DateTime, start, end);

    /// <summary>
    /// An event without End can be stopped while more than a minute and less than the event end
    /// interval of the settings have passed since its start.
    /// </summary>
    public static bool CanStop(this IEvent item)
    {
        if (item.End != null)
            return false;

        var duration = item.Start.GetDuration(TimeZoneHelper.Now());
        return duration.TotalMinutes > 1
               && duration < TimeSpanHelper.StringToTimeSpan(EventPreferences.EventSettings_EndInterval);
    }
}
