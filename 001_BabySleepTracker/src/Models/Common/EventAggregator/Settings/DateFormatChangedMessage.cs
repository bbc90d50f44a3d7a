namespace BabySleepTracker.Models.Common.EventAggregator.Settings;

/// <summary>
/// Message about a changed date format
/// </summary>
public sealed record DateFormatChangedMessage
{
}
