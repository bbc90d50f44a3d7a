/*
 * The keys the server holds for a link, and when it last got data; none for an empty account.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Response
{
    public sealed record CheckDataResponse
    {
        [JsonPropertyName("keys")]
        public string[] Keys { get; set; }

        /// <summary>
        /// When the server data was last written; MinValue when it holds none.
        /// </summary>
        [JsonPropertyName("lastDate")]
        public DateTime LastDate { get; set; }
    }
}
