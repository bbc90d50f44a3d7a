/*
 * Groups one day's chart segments, which callers add through the mutable Segments list, with that
 * day's date and colour, both fixed at construction.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Controls;

namespace BabySleepTracker.Features.Reports.ViewModels.Diagram;

public sealed class SleepDayDiagramSegmentsCollection(DateTime date, LightDarkModel dayColor)
{
    public IList<DiagramSegmentData> Segments { get; } = new List<DiagramSegmentData>();

    public DateTime Date { get; } = date;

    public LightDarkModel DayColor { get; } = dayColor;
}
