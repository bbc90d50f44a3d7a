/*
 * Short review statistic settings, identified only by a type string.
 */
#nullable enable

using System;

namespace BabySleepTracker.Models.Dto.StatsSettings
{
    public sealed record ShortReviewStatsDto : StatsDtoBase
    {
        public string Type { get; set; } = null!;
    }
}
