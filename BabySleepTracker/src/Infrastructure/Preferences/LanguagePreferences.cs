/*
 * Stores the selected language as a string in Xamarin.Essentials.Preferences, with string.Empty as
 * the default and no update hook.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public static class LanguagePreferences
{
    public static string SelectedLanguage
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(SelectedLanguage), string.Empty);
        set => Xamarin.Essentials.Preferences.Set(nameof(SelectedLanguage), value);
    }
}
