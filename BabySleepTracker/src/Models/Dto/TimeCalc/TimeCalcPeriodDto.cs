/*
 * Serializable pair of start and end DateTime values, mapped to the JSON keys startDate and
 * endDate.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Dto.TimeCalc
{
    public sealed record TimeCalcPeriodDto
    {
        [JsonPropertyName("startDate")]
		public DateTime StartDate { get; set; }

		[JsonPropertyName("endDate")]
		public DateTime EndDate { get; set; }
    }
}
