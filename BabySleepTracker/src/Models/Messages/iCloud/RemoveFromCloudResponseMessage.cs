/*
 * A sealed messenger message carrying a single int, passed unchanged to ValueChangedMessage<int>
 * and read back as Value.
 */
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Services.CloudWrapper;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.iCloud;

public sealed class RemoveFromCloudResponseMessage : ValueChangedMessage<int>
{
    public RemoveFromCloudResponseMessage(int value)
        : base(value)
    {
    }
}
