/*
 * Statistics settings for one event category, with a check that two copies show the same settings,
 * matched by the category's sync key rather than its numeric id.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Api.Stats
{
    public sealed record EventsStatsApi : StatsApiBase
    {
        [JsonPropertyName("eventCategoryId")]
        public int EventCategoryId { get; set; }

        [JsonPropertyName("eventCategoryIdForSync")]
        public string? EventCategoryIdForSync { get; set; }

#pragma warning disable CS0114
        /// <summary>
        /// Declared without override, so it runs only when the static type is EventsStatsApi;
        /// string fields compare ordinally through ==.
        /// </summary>
        public bool IsSimilar(EventsStatsApi? other)
#pragma warning restore CS0114
        {
            if (other is null)
                return false;

            return TypeNew == other.TypeNew
                && Order == other.Order
                && IsEnabled == other.IsEnabled
                && IsInFavorites == other.IsInFavorites
                && EventCategoryIdForSync == other.EventCategoryIdForSync;
        }
    }
}
