/*
 * Describes one sleep interval for the diagram, built either from raw bounds or from a SleepDto.
 * Place, tags and comment add detail beyond the base timing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Sleep;

namespace BabySleepTracker.Areas.Reports.ViewModels.Diagram
{
    /// <summary>Подробное описание интервала сна</summary>
    public sealed class SleepSegmentInfo : DiagramSegmentInfoBase
    {
        /// <summary>
        /// Leaves Id, IsNight and the parent bounds at their defaults.
        /// </summary>
        public SleepSegmentInfo(DateTime start, DateTime end)
            : base(start, end)
        {
        }

        /// <summary>
        /// A sleep with no EndTime is treated as running until NodaTimeHelper.Now, and the parent
        /// bounds start out equal to the sleep's own.
        /// </summary>
        public SleepSegmentInfo(SleepDto sleep)
            : base(sleep.StartTime, sleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now))
        {
            Id = sleep.DbId;
            IsNight = sleep.IsNight;
            Comment = sleep.Comment;
            ParentStart = sleep.StartTime;
            ParentEnd = sleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now);
        }

        public int Id { get; set; }

        public bool IsNight { get; set; }

        public string Place { get; set; }

        public string PlaceSecond { get; set; }

        public string Comment { get; set; }
        
        public List<SleepTagDto> Tags { get; } = new List<SleepTagDto>();
    }
}
