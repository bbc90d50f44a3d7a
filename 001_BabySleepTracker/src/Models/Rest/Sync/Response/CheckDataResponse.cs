/*
 * The keys the server holds for a link; none for an empty account.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Response
{
    public sealed record CheckDataResponse
    {
        [JsonPropertyName("keys")]
        public string[] Keys { get; set; }
    }
}
