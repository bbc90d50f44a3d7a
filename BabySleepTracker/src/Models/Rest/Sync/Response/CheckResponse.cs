/*
 * The server's answer to a relevance check: keys that match, keys to download and keys to upload.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Response
{
    public sealed record CheckResponse
    {
        [JsonPropertyName("actual")]
        public string[] Actual { get; set; }
        [JsonPropertyName("forDownload")]
        public string[] ForDownload { get; set; }
        [JsonPropertyName("forUpload")]
        public string[] ForUpload { get; set; }
    }
}
