/*
 * Wraps a single TimeSpan, serialized under the JSON key time.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Dto.TimeCalc
{
    public sealed record TimeCalcSumDto
    {
        [JsonPropertyName("time")]
        public TimeSpan Time { get; set; }
    }
}
