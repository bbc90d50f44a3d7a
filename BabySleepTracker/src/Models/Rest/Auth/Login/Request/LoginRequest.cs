/*
 * Serializes a login body under the login and password keys.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.Login.Request
{
    public sealed record LoginRequest
    {
        [JsonPropertyName("login")]
        public string Login { get; set; }
        [JsonPropertyName("password")]
        public string Password { get; set; }
    }
}
