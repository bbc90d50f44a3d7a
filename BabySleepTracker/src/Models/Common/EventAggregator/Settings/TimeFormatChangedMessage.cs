/*
 * Sent when the user switches between the 12- and 24-hour time format; carries no data, the type
 * alone tells receivers to redraw their times.
 */
namespace BabySleepTracker.Models.Common.EventAggregator.Settings;

public sealed class TimeFormatChangedMessage
{
}
