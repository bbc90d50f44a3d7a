namespace BabySleepTracker.Models.Messages.Widget;

public sealed class UpdateSleepWidgetMessage
{ }
