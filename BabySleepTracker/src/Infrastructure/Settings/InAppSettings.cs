/*
 * Stores one timestamp in Xamarin.Essentials Preferences under the key LastInAppCheckDate; it
 * reads DateTime.MinValue until a value is first written.
 */
using System;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class InAppSettings
    {
        public static DateTime LastInAppCheckDate
        {
            get => Preferences.Get(nameof(LastInAppCheckDate), DateTime.MinValue);
            set => Preferences.Set(nameof(LastInAppCheckDate), value);
        }
    }
}
