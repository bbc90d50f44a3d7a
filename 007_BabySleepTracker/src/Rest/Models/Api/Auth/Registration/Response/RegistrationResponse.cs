/*
 * Maps the registration reply, reading the login and uuid as strings from their matching JSON
 * keys.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.Registration.Response
{
    public sealed record RegistrationResponse
    {
        [JsonPropertyName("login")]
        public string Login { get; set; }
        [JsonPropertyName("uuid")]
        public string Uuid { get; set; }
    }
}
