/*
 * Persists the selected language string in Xamarin.Essentials Preferences under the key
 * SelectedLanguage; it reads an empty string until a value is written.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class LanguageSettings
    {
        public static string SelectedLanguage
        {
            get => Preferences.Get(nameof(SelectedLanguage), string.Empty);
            set => Preferences.Set(nameof(SelectedLanguage), value);
        }
    }
}
