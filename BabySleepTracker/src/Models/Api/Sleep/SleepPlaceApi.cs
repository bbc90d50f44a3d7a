/*
 * A sleep place entry: its text, order, and ColorLight and ColorDark strings, with a check that
 * two copies hold the same content.
 */
using System;
using System.Text.Json.Serialization;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Models.Api.Sleep
{
    public sealed record SleepPlaceApi : ApiModelBase
    {
        [JsonPropertyName("text")]
        public string? Text { get; set; }

        [JsonPropertyName("order")]
        public int Order { get; set; }

        [JsonPropertyName("colorLight")]
        public string? ColorLight { get; set; }

        [JsonPropertyName("colorDark")]
        public string? ColorDark { get; set; }

#pragma warning disable CS0114
        public bool IsSimilar(SleepPlaceApi? other)
#pragma warning restore CS0114
        {
            if (other is null)
                return false;

            // Only these four fields count, so copies that differ only in what ApiModelBase holds
            // still match; text and colors use current-culture comparison through StringHelper.
            return StringHelper.Equals(Text, other.Text, StringComparison.CurrentCulture)
                && Order == other.Order
                && StringHelper.Equals(ColorLight, other.ColorLight, StringComparison.CurrentCulture)
                && StringHelper.Equals(ColorDark, other.ColorDark, StringComparison.CurrentCulture);
        }
    }
}
