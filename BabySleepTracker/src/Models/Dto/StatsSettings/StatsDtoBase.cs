/*
 * Display settings shared by every statistic record: position, visibility (on by default) and
 * favourite flag.
 */
#nullable enable


namespace BabySleepTracker.Models.Dto.StatsSettings
{
    public abstract record StatsDtoBase : DtoBase
    {
        public int Order { get; set; }

        public bool IsEnabled { get; set; } = true;

        public bool InFavorites { get; set; }
    }
}
