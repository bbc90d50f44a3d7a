/*
 * Statistics settings for a sleep view, with a same-content check over type, order and the enabled
 * flag.
 */
namespace BabySleepTracker.Models.Api.Stats
{
    public sealed record SleepStatsApi : StatsApiBase
    {
#pragma warning disable CS0114
        public bool IsSimilar(SleepStatsApi? other)
#pragma warning restore CS0114
        {
            if (other is null)
                return false;

            // IsInFavorites is not compared.
            return TypeNew == other.TypeNew
                && Order == other.Order
                && IsEnabled == other.IsEnabled;
        }
    }
}
