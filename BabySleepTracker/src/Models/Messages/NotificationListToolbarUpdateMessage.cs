/*
 * Wraps a single bool as the toolkit ValueChangedMessage Value, nothing more.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages;

public sealed class NotificationListToolbarUpdateMessage(bool value)
    : ValueChangedMessage<bool>(value)
{ }
