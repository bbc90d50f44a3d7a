/*
 * Shorthands on events and the gaps between them. An event without End is a moment: EndOrStart
 * then gives its start, and its duration is zero.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Models.Extensions;

public static class EventOrGapExtensions
{
    public static DateTimeOffset EndOrStart(this IEventOrGap item) => item.End ?? item.Start;

    public static TimeSpan Duration(this IEventOrGap item) => item.Start.GetDuration(item.EndOrStart());
}
