/*
 * Serializes a password reset body; only the login is sent.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.ResetPassword.Request
{
    public sealed record ResetPasswordRequest
    {
        [JsonPropertyName("login")]
        public string Login { get; set; }
    }
}
