/*
 * An abstract API record base whose attributes pin the JSON keys regardless of the serializer's
 * naming policy.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Api;

public abstract record ApiModelBase
{
    [JsonPropertyName("dbId")]
    public int DbId { get; set; }
    [JsonPropertyName("syncId")]
    public string SyncId { get; set; }

    /// <summary>
    /// A record without SyncId cannot be matched with its copy on the other side.
    /// </summary>
    public bool IsValid() => SyncId is not null;
}
