/*
 * Wraps a store product for one row of the billing list. Name, description, id, localized price
 * and item type are copied once at construction, while IsActive can change later.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using Plugin.InAppBilling;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Billing.ViewModels.Items
{
    public sealed class BillingCellItem : CellItemBase
    {
        private bool _isActive;

        public BillingCellItem(InAppBillingProduct product, ItemType purchaseType)
        {
            // Removes the app title in parentheses from the store name. For example, with title X,
            // "Month (X)" becomes "Month " and keeps its trailing space.
            Name = product.Name.Replace("(" + LocalizedResources.Common_AppTitle + ")", "");
            Description = product.Description;
            ProductId = product.ProductId;
            LocalizedPrice = product.LocalizedPrice;
            PurchaseType = purchaseType;
        }

        public string Name { get; }

        public string Description { get; }

        public string ProductId { get; }

        public string LocalizedPrice { get; }

        public ItemType PurchaseType { get; }

        /// <summary>
        /// Settable after construction, with change notification through SetProperty.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }
    }
}
