/*
 * Carries no data, so the type alone signals receivers.
 */
namespace BabySleepTracker.Models.Common.EventAggregator.Children;

public sealed class ChildSelectionFromListMessage
{
}
