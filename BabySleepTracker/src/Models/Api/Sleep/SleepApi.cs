/*
 * A recorded child sleep: a start and an optional end, each with its own string offset, plus a
 * comment, a night flag, and places and tags held as single strings. It also has a check that two
 * copies hold the same user-visible content.
 */
using System;
using System.Text.Json.Serialization;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.JsonConverters;

namespace BabySleepTracker.Models.Api.Sleep
{
    public sealed record SleepApi : ApiModelWithChildId
    {
        [JsonPropertyName("start")]
        [JsonConverter(typeof(DateTimeToStringConverter))]
        public DateTime Start { get; set; }

        [JsonPropertyName("startOffset")]
        public string? StartOffset { get; set; }

        [JsonPropertyName("end")]
        [JsonConverter(typeof(DateTimeNullableToStringConverter))]
        public DateTime? End { get; set; }

        [JsonPropertyName("endOffset")]
        public string? EndOffset { get; set; }

        [JsonPropertyName("comment")]
        public string? Comment { get; set; }

        [JsonPropertyName("isNight")]
        public bool IsNight { get; set; }

        [JsonPropertyName("places")]
        public string? Places { get; set; }

        [JsonPropertyName("tags")]
        public string? Tags { get; set; }

#pragma warning disable CS0114
        /// <summary>
        /// Narrower than the record's generated Equals, which compares every field, inherited ones
        /// included; the checks stop at the first difference.
        /// </summary>
        public bool IsSimilar(SleepApi? other)
#pragma warning restore CS0114
        {
            if (other is null)
                return false;

            return Start == other.Start
                && StringHelper.Equals(StartOffset, other.StartOffset, StringComparison.CurrentCulture)
                && End == other.End
                && StringHelper.Equals(EndOffset, other.EndOffset, StringComparison.CurrentCulture)
                && StringHelper.Equals(Comment, other.Comment, StringComparison.CurrentCulture)
                && IsNight == other.IsNight
                && StringHelper.Equals(Places, other.Places, StringComparison.CurrentCulture)
                && StringHelper.Equals(Tags, other.Tags, StringComparison.CurrentCulture);
        }
    }
}
