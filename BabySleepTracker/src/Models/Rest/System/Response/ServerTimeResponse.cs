/*
 * The server's current time in UTC.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.System.Response
{
    public sealed record ServerTimeResponse
    {
        [JsonPropertyName("serverTimeUtc")]
        public DateTime ServerTimeUtc { get; set; }
    }
}
