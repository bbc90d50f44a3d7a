/*
 * Wraps a single int in a messenger message, and receivers read it through the inherited Value
 * property.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Common.EventAggregator.iCloud
{
    /// <summary>
    /// Message that triggers sending backup from cloud storage
    /// </summary>
    public class LoadBackupFromCloudRequestMessage : ValueChangedMessage<int>
    {
        public LoadBackupFromCloudRequestMessage(int value) : base(value)
        {
        }
    }
}
