/*
 * The keys the server holds for a link, none for an empty account, and the date of its last
 * upload (DateTime.MinValue when it holds no data).
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Response
{
    public sealed record CheckDataResponse
    {
        [JsonPropertyName("keys")]
        public string[] Keys { get; set; }

        [JsonPropertyName("lastDate")]
        public DateTime LastDate { get; set; }
    }
}
