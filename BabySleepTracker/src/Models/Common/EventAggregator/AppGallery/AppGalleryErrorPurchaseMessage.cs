/*
 * A sealed messenger message that wraps one int, which receivers read through the inherited Value
 * property.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Common.EventAggregator.AppGallery;

public sealed class AppGalleryErrorPurchaseMessage :
    ValueChangedMessage<int>
{
    public AppGalleryErrorPurchaseMessage(int value) : base(value)
    {
    }
}
