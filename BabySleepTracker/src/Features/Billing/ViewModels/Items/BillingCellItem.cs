/*
 * Row model for one store product on the billing page. It copies the product's display fields at
 * construction, and IsActive is the only property that raises change notifications, so a row can
 * be marked owned without rebuilding it.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using Plugin.InAppBilling;
using ItemType = Plugin.InAppBilling.ItemType;

namespace BabySleepTracker.Features.Billing.ViewModels.Items
{
    public sealed class BillingCellItem : CellItemBase
    {
        private bool _isActive;

        #region Public Methods

        #region Constructors

        public BillingCellItem(
            InAppBillingProduct product,
            ItemType purchaseType)
        {
            // Strips the app title in parentheses from the store name. For example, with title
            // Tracker, "Full (Tracker)" becomes "Full ", keeping the space before it.
            Name = product.Name.Replace("(" + Resources.LocalizedResources.AppTitle + ")", "");
            Description = product.Description;
            ProductId = product.ProductId;
            LocalizedPrice = product.LocalizedPrice;
            PurchaseType = purchaseType;
        }

        #endregion

        #endregion
        #region Public Properties

        public string Name { get; }
        
        public string Description { get; }

        public string ProductId { get; }

        public string LocalizedPrice { get; }
        
        public ItemType PurchaseType { get; }

        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }

        #endregion
    }
}
