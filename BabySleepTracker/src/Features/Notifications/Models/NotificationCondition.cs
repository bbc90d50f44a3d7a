/*
 * Holds one stored reminder rule, whose JSON names are pinned by attributes. The enum choices are
 * kept as ints, and the interval is kept as a formatted string.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Features.Notifications.Models;

public sealed record NotificationCondition
{
    [JsonPropertyName("sleepTime")]
    public int SleepTime { get; set; }
    
    [JsonPropertyName("sleepPart")]
    public int StartingPoint { get; set; }

    [JsonPropertyName("sleepNumber")]
    public int? SleepNumber { get; set; }

    [JsonPropertyName("interval")]
    public string? Interval { get; set; }

    [JsonPropertyName("text")]
    public string? Text { get; set; }
    
    [JsonPropertyName("notificationId")]
    public int NotificationId { get; set; }

    [JsonIgnore]
    public bool ForFutureSleep => StartingPoint == 2 && SleepTime == 2;

    /// <summary>
    /// Compares only the fields the editor sets, leaving out Text and NotificationId, and treats
    /// null as not equal.
    /// </summary>
    public bool IsEqualsForEditor(NotificationCondition other)
    {
        if (other == null)
        {
            return false;
        }

        return SleepTime == other.SleepTime
            && StartingPoint == other.StartingPoint
            && SleepNumber == other.SleepNumber
            && Interval == other.Interval;
    }
}
