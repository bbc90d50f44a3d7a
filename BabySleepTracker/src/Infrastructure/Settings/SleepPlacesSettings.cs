/*
 * Persists the default sleep place as an int in Xamarin.Essentials Preferences under its property
 * name; it reads 0 until written.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class SleepPlacesSettings
    {
        public static int DefaultSleepPlace
        {
            get => Preferences.Get(nameof(DefaultSleepPlace), 0);
            set => Preferences.Set(nameof(DefaultSleepPlace), value);
        }
    }
}
