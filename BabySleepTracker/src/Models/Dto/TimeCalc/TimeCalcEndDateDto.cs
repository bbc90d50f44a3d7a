/*
 * Serializable pair of a DateTime and a TimeSpan, mapped to the JSON keys date and interval.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Dto.TimeCalc
{
    public sealed record TimeCalcEndDateDto
    {
        [JsonPropertyName("date")]
		public DateTime Date { get; set; }

		[JsonPropertyName("interval")]
		public TimeSpan Interval { get; set; }
    }
}
