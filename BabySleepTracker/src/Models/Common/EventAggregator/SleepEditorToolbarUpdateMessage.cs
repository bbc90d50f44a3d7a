/*
 * An empty sealed class whose only content is its type.
 */
namespace BabySleepTracker.Models.Common.EventAggregator;

public sealed class SleepEditorToolbarUpdateMessage
{ }
