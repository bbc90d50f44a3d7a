/*
 * A gap between events with the same Start, End, IsNight and TimeState as EventDto through
 * IEventOrGap; the constructor sets only the times, so IsNight and TimeState start at their
 * defaults.
 */
using System;
using System.Diagnostics;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Events;

[DebuggerDisplay("{Start} - {End} - {IsNight} - {TimeState}")]
public sealed record EventGapDto :
    IEventGap, IEventOrGap
{
    public EventGapDto(DateTimeOffset start, DateTimeOffset? end)
    {
        Start = start;
        End = end;
    }

    public DateTimeOffset Start { get; set; }

    public DateTimeOffset? End { get; set; }

    public bool IsNight { get; set; }

    public TimeStateEnum TimeState { get; set; }
}
