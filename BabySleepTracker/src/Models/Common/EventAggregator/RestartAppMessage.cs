/*
 * A member-less sealed class; nothing is carried beyond the type itself.
 */
namespace BabySleepTracker.Models.Common.EventAggregator;

public sealed class RestartAppMessage
{ }
