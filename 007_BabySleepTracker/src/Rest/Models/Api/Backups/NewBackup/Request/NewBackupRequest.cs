/*
 * Carries a new backup's JSON and binary data as two strings, serialized under the jsonData and
 * binaryData keys.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Rest.Models.Api.Backups.NewBackup.Request;

public sealed record NewBackupRequest
{
    [JsonPropertyName("jsonData")]
    public string JsonData { get; set; }
    
    [JsonPropertyName("binaryData")]
    public string BinaryData { get; set; }
}
