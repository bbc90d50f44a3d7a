/*
 * Billing preferences: a purchase-check flag that is false until set, and the billing state,
 * stored as an int and read back as Base when absent.
 */
using BabySleepTracker.Data.Models.Enums;
using Xamarin.Essentials;

namespace BabySleepTracker.Data.Infrastructure.Settings
{
    public static class BillingSettings
    {
        public static bool NeedCheckPurchases
        {
            get => Preferences.Get("NeedCheckPurchases", false);
            set => Preferences.Set("NeedCheckPurchases", value);
        }
        
        public static BillingTypeEnum Billing_BillingState
        {
            get => (BillingTypeEnum)Preferences.Get("Billing_BillingState", (int)BillingTypeEnum.Base);
            set => Preferences.Set("Billing_BillingState", (int)value);
        }
    }
}
