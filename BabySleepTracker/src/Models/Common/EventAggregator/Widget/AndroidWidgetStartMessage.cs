/*
 * An empty sealed class, carrying no data apart from its type.
 */
namespace BabySleepTracker.Models.Common.EventAggregator.Widget;

public sealed class AndroidWidgetStartMessage
{ }
