/*
 * Statistics settings for a short review view, with a same-content check over the shared base
 * fields.
 */
namespace BabySleepTracker.Models.Api.Stats
{
    public sealed record ShortReviewStatsApi : StatsApiBase
    {
#pragma warning disable CS0114
        public bool IsSimilar(ShortReviewStatsApi? other)
#pragma warning restore CS0114
        {
            if (other is null)
                return false;

            // IsInFavorites counts here, unlike in SleepStatsApi.
            return TypeNew == other.TypeNew
                && Order == other.Order
                && IsEnabled == other.IsEnabled
                && IsInFavorites == other.IsInFavorites;
        }
    }
}
