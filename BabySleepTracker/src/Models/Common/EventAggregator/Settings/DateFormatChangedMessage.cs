/*
 * Sent when the user picks another date format; carries no data, the type alone tells receivers
 * to redraw their dates.
 */
namespace BabySleepTracker.Models.Common.EventAggregator.Settings;

public sealed class DateFormatChangedMessage
{
}
