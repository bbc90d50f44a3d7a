/*
 * Asks the server for the stored entries of a link under the given keys.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Request
{
    public sealed record DownloadRequest
    {
        [JsonPropertyName("linkId")]
        public string LinkId { get; set; }
        [JsonPropertyName("keys")]
        public string[] Keys { get; set; }
    }
}
