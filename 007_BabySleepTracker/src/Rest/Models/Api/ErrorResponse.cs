/*
 * Maps an error body; if the errorCode key is absent, ErrorCode stays null.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest;

public sealed record ErrorResponse
{
    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; set; }
}
