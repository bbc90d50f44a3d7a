/*
 * Pairs a date with an interval, serialized under the lowercase JSON names "date" and "interval".
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Features.TimeCalc.Models;

public sealed record TimeCalcEndDateDto
{
    [JsonPropertyName("date")]
    public DateTime Date { get; init; }

    [JsonPropertyName("interval")]
    public TimeSpan Interval { get; init; }
}
