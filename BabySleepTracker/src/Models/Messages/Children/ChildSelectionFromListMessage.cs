/*
 * A member-less sealed class; nothing travels with it except its type.
 */
namespace BabySleepTracker.Models.Messages.Children;

public sealed class ChildSelectionFromListMessage
{ }
