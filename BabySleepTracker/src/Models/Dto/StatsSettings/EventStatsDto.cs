/*
 * Event statistic settings keyed by a type string, optionally tied to an event category sync id.
 */
#nullable enable

using System;

namespace BabySleepTracker.Models.Dto.StatsSettings
{
    public sealed record EventStatsDto : StatsDtoBase
    {
        public string Type { get; set; } = null!;

        public string? EventCategoryIdForSync { get; set; }
    }
}
