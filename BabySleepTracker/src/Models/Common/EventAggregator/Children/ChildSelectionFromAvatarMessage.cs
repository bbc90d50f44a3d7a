/*
 * An empty sealed type whose receivers react to the type alone.
 */
namespace BabySleepTracker.Models.Common.EventAggregator.Children;

public sealed class ChildSelectionFromAvatarMessage
{
}
