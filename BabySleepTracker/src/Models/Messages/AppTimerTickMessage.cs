/*
 * Carries no payload: the base is given null, so Value is always null.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages;

public sealed class AppTimerTickMessage()
    : ValueChangedMessage<object>(null!)
{ }
