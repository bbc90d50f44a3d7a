/*
 * Wraps one TimeSpan total; records with equal totals compare equal.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Features.TimeCalc.Models;

public sealed record TimeCalcSumDto
{
    [JsonPropertyName("time")]
    public TimeSpan Time { get; init; }
}
