/*
 * Holds one drawable stretch of a sleep diagram: its type, its fixed start and end, and settable
 * links to the enclosing parent record's bounds and id.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace BabySleepTracker.Areas.Reports.ViewModels.Diagram
{
    /// <summary>Сегменты точек диаграммы</summary>
    [DebuggerDisplay("{Start} - {End} - {Type}")]
    public sealed class DiagramDataSegment
    {
        public DiagramDataSegment(DiagramSegmentTypeEnum type, DateTime start, DateTime end)
        {
            Type = type;
            Start = start;
            End = end;
        }

        public DiagramSegmentTypeEnum Type { get; }

        public DateTime Start { get; }

        public DateTime End { get; }

        public int? EmptyOffset { get; set; }

        /// <summary>
        /// Derived from the fixed bounds. For example, 22:00 to 23:30 gives 90, and an End before
        /// Start yields a negative value.
        /// </summary>
        public double DurationInMinutes => (End - Start).TotalMinutes;

        /// <summary>При дневном сне в часовой диаграмме это суточная запись сна</summary>
        public int ParentId { get; set; }

        public DateTime ParentStart { get; set; }

        public DateTime ParentEnd { get; set; }

        public bool IsHoursDiagram { get; set; }
    }
}
