/*
 * Serializes a registration body under the login, password and confirmPassword keys. Nothing here
 * checks that the two passwords match.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.Registration.Request
{
    public sealed record RegistrationRequest
    {
        [JsonPropertyName("login")]
        public string Login { get; set; }
        [JsonPropertyName("password")]
        public string Password { get; set; }
        [JsonPropertyName("confirmPassword")]
        public string ConfirmPassword { get; set; }
    }
}
