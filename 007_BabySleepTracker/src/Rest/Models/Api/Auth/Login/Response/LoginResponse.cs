/*
 * Maps the login reply; the accessToken key fills the differently named Token property, and
 * linkId the account's link id.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.Login.Response
{
    public sealed record LoginResponse
    {
        [JsonPropertyName("accessToken")]
        public string Token { get; set; }

        /// <summary>
        /// The account's link id, which names its data in sync requests.
        /// </summary>
        [JsonPropertyName("linkId")]
        public string LinkId { get; set; }
    }
}
