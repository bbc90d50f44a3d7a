using BabySleepTracker.Features.Billing.Models;
using Plugin.InAppBilling;

namespace BabySleepTracker.Infrastructure.Services.DataFacades;

/// <summary>
/// Purchases through the store: connection check, products, purchase, restore and the stored
/// purchases that decide the paid features.
/// </summary>
public interface IBillingFacade
{
    Task<CheckConnectionDto> CheckConnection();

    Task<IList<InAppBillingProduct>> GetProducts(ItemType itemType, params string[] purchaseNames);

    Task MakePurchaseAsync(ItemType itemType, string productId);

    Task<bool> RestoreAsync();

    /// <summary>
    /// True when a stored purchase of the product is in the purchased state.
    /// </summary>
    bool IsActive(string productId);

    /// <summary>
    /// Deletes every stored purchase.
    /// </summary>
    void Delete();

    /// <summary>
    /// Sets the billing preferences from the stored purchases.
    /// </summary>
    void UpdateBillingSettings();
}
