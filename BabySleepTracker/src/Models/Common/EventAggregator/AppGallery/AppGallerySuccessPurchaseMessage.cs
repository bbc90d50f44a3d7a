/*
 * A sealed message wrapping a PurchaseDto, which receivers read through the inherited Value
 * property.
 */
using BabySleepTracker.Models.Dto.Billing;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Common.EventAggregator.AppGallery;

public sealed class AppGallerySuccessPurchaseMessage :
    ValueChangedMessage<PurchaseDto>
{
    public AppGallerySuccessPurchaseMessage(PurchaseDto value) : base(value)
    {
    }
}
