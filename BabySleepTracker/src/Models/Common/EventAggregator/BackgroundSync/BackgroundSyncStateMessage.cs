/*
 * Wraps one bool that receivers read through the inherited Value property, and being sealed,
 * nothing can extend it.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Common.EventAggregator.BackgroundSync
{
    /// <summary>
    /// Message about background sync enabled/disabled state
    /// </summary>
    public sealed class BackgroundSyncStateMessage : ValueChangedMessage<bool>
    {
        public BackgroundSyncStateMessage(bool value) : base(value)
        {
        }
    }
}
