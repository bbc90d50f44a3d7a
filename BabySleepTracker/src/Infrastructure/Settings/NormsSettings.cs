/*
 * Persists a single on/off flag for norms in Xamarin.Essentials Preferences under its property
 * name; it reads true until written.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class NormsSettings
    {
        public static bool IsNormsEnabled
        {
            get => Preferences.Get(nameof(IsNormsEnabled), true);
            set => Preferences.Set(nameof(IsNormsEnabled), value);
        }
    }
}
