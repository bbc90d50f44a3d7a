/*
 * Sends the JSON of the given sync entries of a link, with the local database version.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Request
{
    public sealed record UploadRequest
    {
        [JsonPropertyName("linkId")]
        public string LinkId { get; set; }
        [JsonPropertyName("items")]
        public UploadRequestItem[] Items { get; set; }
        [JsonPropertyName("dbVersion")]
        public int DbVersion { get; set; }
    }

    public sealed record UploadRequestItem
    {
        [JsonPropertyName("key")]
        public string Key { get; set; }
        [JsonPropertyName("hash")]
        public string Hash { get; set; }
        [JsonPropertyName("jsonData")]
        public string JsonData { get; set; }
    }
}
