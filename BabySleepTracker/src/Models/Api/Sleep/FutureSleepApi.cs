/*
 * A planned child sleep: a start time, a separate string start offset, and the place by numeric id
 * and by sync key, with a same-content check.
 */
using System;
using System.Text.Json.Serialization;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.JsonConverters;

namespace BabySleepTracker.Models.Api.Sleep
{
    public sealed record FutureSleepApi : ApiModelWithChildId
    {
        [JsonPropertyName("start")]
        [JsonConverter(typeof(DateTimeToStringConverter))]
        public DateTime Start { get; set; }

        [JsonPropertyName("startOffset")]
        public string? StartOffset { get; set; }

        [JsonPropertyName("placeId")]
        public int? PlaceId { get; set; }

        [JsonPropertyName("placeIdForSync")]
        public string? PlaceIdForSync { get; set; }

#pragma warning disable CS0114
        public bool IsSimilar(FutureSleepApi? other)
#pragma warning restore CS0114
        {
            if (other is null)
                return false;

            // DateTime equality compares ticks only, so Kind is ignored; PlaceId is skipped and
            // the place matches by its sync key, compared with current culture like StartOffset.
            return Start == other.Start
                && StringHelper.Equals(StartOffset, other.StartOffset, StringComparison.CurrentCulture)
                && StringHelper.Equals(PlaceIdForSync, other.PlaceIdForSync, StringComparison.CurrentCulture);
        }
    }
}
