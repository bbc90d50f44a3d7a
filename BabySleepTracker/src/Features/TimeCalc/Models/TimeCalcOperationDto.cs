/*
 * Holds a single flag where true means addition; a new record defaults to false.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Features.TimeCalc.Models;

public sealed record TimeCalcOperationDto
{
    [JsonPropertyName("isAddition")]
    public bool IsAddition { get; init; }
}
