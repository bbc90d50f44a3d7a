namespace BabySleepTracker.Models.Messages;

public sealed class SleepEditorToolbarUpdateMessage
{ }
