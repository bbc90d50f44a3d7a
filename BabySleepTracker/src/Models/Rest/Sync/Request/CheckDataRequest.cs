/*
 * Asks the server which keys a link holds.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Sync.Request
{
    public sealed record CheckDataRequest([property: JsonPropertyName("linkId")] string LinkId);
}
