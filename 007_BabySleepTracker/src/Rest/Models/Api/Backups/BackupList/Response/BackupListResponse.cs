/*
 * Declares an empty list record with no members and an item record that maps an id and a date.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Rest.Models.Api.Backups.BackupList.Response;

public sealed record BackupListResponse;
    
public sealed record BackupListItemResponse
{
    [JsonPropertyName("id")]
    public int Id { get; set; }
       
    [JsonPropertyName("date")]
    public DateTime Date { get; set; }
}
