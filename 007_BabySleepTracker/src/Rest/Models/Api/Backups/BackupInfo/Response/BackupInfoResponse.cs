/*
 * Maps one backup's details: a numeric id, a date, and the binary payload, which is kept as a
 * string under the binary key.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Rest.Models.Api.Backups.BackupInfo.Response;

public sealed record BackupInfoResponse
{
    [JsonPropertyName("id")]
    public int Id { get; set; }
        
    [JsonPropertyName("binary")]
    public string Binary { get; set; }
        
    [JsonPropertyName("date")]
    public DateTime Date { get; set; }
}
