/*
 * Wraps a single bool, read back through the toolkit's ValueChangedMessage Value property.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.Adv;

public sealed class RewardedAdvResultMessage(bool value)
    : ValueChangedMessage<bool>(value)
{ }
