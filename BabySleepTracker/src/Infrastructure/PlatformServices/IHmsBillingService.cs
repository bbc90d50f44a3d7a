/*
 * Wraps in-app billing calls using Plugin.InAppBilling product and item types: connect, fetch
 * product info, purchase, restore purchases and open subscription management.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BabySleepTracker.Features.Billing.Models;
using BabySleepTracker.Models.Dto.Billing;
using Plugin.InAppBilling;

namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IHmsBillingService
    {
        void IsSandboxActivated();

        Task<CheckConnectionDto> ConnectAsync();

        /// <summary>
        /// The params array lets callers pass one or several purchase ids.
        /// </summary>
        Task<IReadOnlyCollection<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType,
                                                                           params string[] purchaseIds);

        /// <summary>
        /// Returns a bool for the purchase rather than purchase details.
        /// </summary>
        Task<bool> MakePurchaseAsync(ItemType itemType, string purchaseId);

        Task<IReadOnlyCollection<PurchaseDto>> RestorePurchasesAsync(ItemType itemType);

        void OpenSubscriptionsManagement();
    }
}
