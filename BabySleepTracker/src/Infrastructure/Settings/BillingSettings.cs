/*
 * Persists one flag in Xamarin.Essentials Preferences under its own key, reading false until
 * something is stored.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class BillingSettings
    {
        public static bool NeedCheckPurchases
        {
            get => Preferences.Get("NeedCheckPurchases", false);
            set => Preferences.Set("NeedCheckPurchases", value);
        }
    }
}
