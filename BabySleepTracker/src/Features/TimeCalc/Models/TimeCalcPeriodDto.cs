/*
 * Holds a period's bounds; two records with the same start and end compare equal.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Features.TimeCalc.Models;

public sealed record TimeCalcPeriodDto
{
    [JsonPropertyName("startDate")]
    public DateTime StartDate { get; init; }

    [JsonPropertyName("endDate")]
    public DateTime EndDate { get; init; }
}
