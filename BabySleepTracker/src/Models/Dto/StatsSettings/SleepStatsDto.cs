/*
 * Sleep statistic settings identified by a type string, which stays null until it is assigned.
 */
#nullable enable

using System;

namespace BabySleepTracker.Models.Dto.StatsSettings
{
    public sealed record SleepStatsDto : StatsDtoBase
    {
        public string Type { get; set; } = null!;
    }
}
