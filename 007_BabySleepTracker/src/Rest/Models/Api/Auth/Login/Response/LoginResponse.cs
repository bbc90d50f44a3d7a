/*
 * Maps the login reply; the accessToken key fills the differently named Token property.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Rest.Models.Api.Auth.Login.Response
{
    public sealed record LoginResponse
    {
        [JsonPropertyName("accessToken")]
        public string Token { get; set; }
    }
}
