/*
 * The server timestamp each uploaded key was stored under.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Response
{
    /// <summary>
    /// Pairs each uploaded key with the server time it was stored under. When the JSON has no items
    /// field, Items stays null.
    /// </summary>
    public sealed record UploadResponse
    {
        [JsonPropertyName("items")]
        public UploadResponseItem[] Items { get; set; }
    }

    public sealed record UploadResponseItem
    {
        [JsonPropertyName("key")]
        public string Key { get; set; }
        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }
    }
}
