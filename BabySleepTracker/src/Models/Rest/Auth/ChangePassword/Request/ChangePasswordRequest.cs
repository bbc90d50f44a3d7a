/*
 * Serializes a password change body; the user is known by the access token the request carries.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.ChangePassword.Request
{
    public sealed record ChangePasswordRequest
    {
        [JsonPropertyName("newPassword")]
        public string NewPassword { get; set; }
    }
}
