/*
 * The stored entries the server returns: key, hash, JSON and server timestamp of each.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Response
{
    public sealed record DownloadResponse
    {
        [JsonPropertyName("items")]
        public DownloadResponseItem[] Items { get; set; }
    }

    public sealed record DownloadResponseItem
    {
        [JsonPropertyName("key")]
        public string Key { get; set; }
        [JsonPropertyName("hash")]
        public string Hash { get; set; }
        [JsonPropertyName("jsonData")]
        public string JsonData { get; set; }
        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }
    }
}
