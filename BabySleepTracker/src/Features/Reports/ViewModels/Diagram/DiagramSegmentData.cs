/*
 * Describes one chart segment by its kind and time span, with settable links to its parent period
 * and two event lists. Callers fill those lists through the exposed references, since the lists
 * are created once and never replaced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Features.Reports.ViewModels.Diagram;

[DebuggerDisplay("{Start} - {End} - {SegmentType}")]
public sealed record DiagramSegmentData
{
    private readonly List<IEventOrGap> _segmentEvents = new();
    private readonly List<IEventOrGap> _fullSegmentEvents = new();

    public DiagramSegmentData(DiagramSegmentTypeEnum type, DateTime start, DateTime end)
    {
        SegmentType = type;
        Start = start;
        End = end;
    }

    public DiagramSegmentTypeEnum SegmentType { get; }

    public DateTime Start { get; }

    public DateTime End { get; }

    public int? EmptyOffset { get; set; }

    /// <summary>
    /// Fractional minutes of the span, for example 22:00 to 23:30 gives 90; the value is negative
    /// if End precedes Start.
    /// </summary>
    public double DurationInMinutes => (End - Start).TotalMinutes;

    public ISleepOrWake? Parent { get; set; }

    public List<IEventOrGap> SegmentEvents => _segmentEvents;

    public List<IEventOrGap> FullSegmentEvents => _fullSegmentEvents;

    public bool IsHoursDiagram { get; set; }

    /// <summary>
    /// Replaces the record's generated equality: only kind, times and EmptyOffset count, so Parent,
    /// both event lists and IsHoursDiagram never affect it.
    /// </summary>
    public bool Equals(DiagramSegmentData? other)
    {
        if (other is null) return false;

        return SegmentType == other.SegmentType
               && Start == other.Start
               && End == other.End
               && EmptyOffset == other.EmptyOffset;
    }

    public override int GetHashCode() => HashCode.Combine((int)SegmentType, Start, End, EmptyOffset);
}
