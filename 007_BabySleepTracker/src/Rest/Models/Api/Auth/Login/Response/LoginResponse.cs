/*
 * Maps the login reply; the accessToken key fills the differently named Token property.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.Login.Response
{
    public sealed record LoginResponse
    {
        [JsonPropertyName("accessToken")]
        public string Token { get; set; }
        [JsonPropertyName("linkId")]
        public string LinkId { get; set; }
    }
}
