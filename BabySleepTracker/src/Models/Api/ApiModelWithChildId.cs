/*
 * Adds child references to ApiModelBase, so derived records serialize dbId, syncId, childId and
 * childIdForSync.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Api;

public abstract record ApiModelWithChildId : ApiModelBase
{
    [JsonPropertyName("childId")]
    public int ChildId { get; set; }
    [JsonPropertyName("childIdForSync")]
    public string ChildIdForSync { get; set; }
}
