/*
 * Carries one integer as the toolkit ValueChangedMessage Value; the class adds nothing beyond that
 * payload.
 */
using BabySleepTracker.Data.Models.Dto.Billing;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.AppGallery;

public sealed class AppGalleryErrorPurchaseMessage(int value)
    : ValueChangedMessage<int>(value)
{ }
