/*
 * A logged event with a start, an optional end, a comment, an optional category id, a night flag
 * and a time state; through IEventOrGap it can share a list with gaps.
 */
using System;
using System.Diagnostics;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Events;


[DebuggerDisplay("{Start} - {End} - {IsNight} - {TimeState}")]
public sealed record EventDto : DtoWithChildBase, IEvent, IEventOrGap
{
    public DateTimeOffset Start { get; set; }

    public DateTimeOffset? End { get; set; }

    public string Comment { get; set; }

    public string? CategoryId { get; set; }

    public bool IsNight { get; set; }

    public TimeStateEnum TimeState { get; set; }
}
