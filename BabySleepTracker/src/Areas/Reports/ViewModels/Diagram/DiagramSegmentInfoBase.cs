/*
 * Shared base for sleep and wake interval details. Start and end are fixed at construction, while
 * the parent bounds and the related events are assigned afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BabySleepTracker.Data.Models.Dto.Events;

namespace BabySleepTracker.Areas.Reports.ViewModels.Diagram
{
    /// <summary>Базовый класс сегмента для создания части с периодом между двух значений сна/проснулся</summary>
    public abstract class DiagramSegmentInfoBase
    {
        protected DiagramSegmentInfoBase(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime ParentStart { get; set; }

        public DateTime End { get; }

        public DateTime ParentEnd { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public IReadOnlyCollection<EventDto> Events { get; set; }
    }
}
