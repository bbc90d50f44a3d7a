/*
 * Gathers one day's diagram: its date and color pair are fixed at construction, and callers fill
 * in its events and segments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Controls;

namespace BabySleepTracker.Areas.Reports.ViewModels.Diagram
{
    /// <summary>Сегменты точек диаграммы дня</summary>
    public sealed class SleepDayDiagramSegmentsCollection
    {
        /// <summary>
        /// Starts as an empty collection, so readers see no events rather than null until it is
        /// replaced.
        /// </summary>
        public IReadOnlyCollection<EventDto> Events { get; set; } = new Collection<EventDto>();

        /// <summary>
        /// Get-only, so callers add segments to this instance.
        /// </summary>
        public ICollection<DiagramDataSegment> Segments { get; } = new Collection<DiagramDataSegment>();
        public SleepDayDiagramSegmentsCollection(
            DateTime date, 
            LightDarkModel dayColor)
        {
            Date = date;
            DayColor = dayColor;
        }

        public DateTime Date { get; }

        public LightDarkModel DayColor { get; }
    }
}
