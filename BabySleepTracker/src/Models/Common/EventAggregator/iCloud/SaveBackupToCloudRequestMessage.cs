/*
 * A sealed messenger message that wraps a byte array, which receivers read through the inherited
 * Value property.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Common.EventAggregator.iCloud
{
    public sealed class SaveBackupToCloudRequestMessage :
        ValueChangedMessage<byte[]>
    {
        public SaveBackupToCloudRequestMessage(byte[] value) : base(value)
        {
        }
    }
}
