using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    public static class BillingSettings
    {
        public static bool NeedCheckPurchases
        {
            get => Preferences.Get("NeedCheckPurchases", false);
            set => Preferences.Set("NeedCheckPurchases", value);
        }
    }
}
