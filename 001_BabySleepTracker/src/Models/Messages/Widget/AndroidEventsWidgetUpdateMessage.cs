namespace BabySleepTracker.Models.Messages.Widget;

public sealed class AndroidEventsWidgetUpdateMessage
{ }
