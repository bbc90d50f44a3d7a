/*
 * Carries a byte array as its Value through the toolkit ValueChangedMessage base.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.iCloud;

public sealed class SaveBackupToCloudRequestMessage(byte[] value)
    : ValueChangedMessage<byte[]>(value)
{ }
