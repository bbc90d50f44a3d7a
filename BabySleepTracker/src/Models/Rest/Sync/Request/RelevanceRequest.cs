/*
 * Asks the server which sync entries of a link are current, which to download and which to
 * upload, giving key, hash and local timestamp of each stored entry.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Request
{
    public sealed record RelevanceRequest
    {
        [JsonPropertyName("linkId")]
        public string LinkId { get; set; }
        [JsonPropertyName("items")]
        public RelevanceRequestItem[] Items { get; set; }
    }

    public sealed record RelevanceRequestItem
    {
        [JsonPropertyName("key")]
        public string Key { get; set; }
        [JsonPropertyName("hash")]
        public string Hash { get; set; }
        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }
    }
}
