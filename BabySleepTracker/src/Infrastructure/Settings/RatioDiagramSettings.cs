/*
 * Persists one flag for the ratio diagram in Xamarin.Essentials Preferences under its property
 * name; it reads false until first written.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class RatioDiagramSettings
    {
        public static bool RatioDiagramRemoveEmptyDays
        {
            get => Preferences.Get(nameof(RatioDiagramRemoveEmptyDays), false);
            set => Preferences.Set(nameof(RatioDiagramRemoveEmptyDays), value);
        }
    }
}
