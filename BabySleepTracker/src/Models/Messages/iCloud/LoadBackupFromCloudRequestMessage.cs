/*
 * Carries one integer as its Value; the class is not sealed and adds no members.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.iCloud;

public class LoadBackupFromCloudRequestMessage(int value)
    : ValueChangedMessage<int>(value)
{ }
