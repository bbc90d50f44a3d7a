/*
 * Marks a wake interval on the diagram and adds no members to the shared base segment.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BabySleepTracker.Areas.Reports.ViewModels.Diagram
{
    public sealed class WakeSegmentInfo : DiagramSegmentInfoBase
    {
        public WakeSegmentInfo(DateTime start, DateTime end)
            : base(start, end)
        {
        }
    }
}
