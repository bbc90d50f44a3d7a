/*
 * Asks the server to drop every entry it holds for a link.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Request
{
    public sealed record ClearRequest
    {
        [JsonPropertyName("linkId")]
        public string LinkId { get; set; }
    }
}
