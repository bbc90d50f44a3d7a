namespace BabySleepTracker.Models.Common.EventAggregator.Settings;

/// <summary>
/// Message about a changed time format
/// </summary>
public sealed record TimeFormatChangedMessage
{
}
