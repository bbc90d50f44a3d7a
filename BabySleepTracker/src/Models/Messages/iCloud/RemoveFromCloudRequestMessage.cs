/*
 * A messenger message carrying a single int through ValueChangedMessage<int>, which the base class
 * exposes as Value.
 */
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Services.CloudWrapper;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.iCloud;

public class RemoveFromCloudRequestMessage : ValueChangedMessage<int>
{
    public RemoveFromCloudRequestMessage(int value)
        : base(value)
    {
    }
}
