/*
 * Exposes Xamarin.Essentials Preferences as typed static properties, each backed by a key equal to
 * its name and a default that is returned until a value is first set.
 */
using BabySleepTracker.Models.Enums;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class EventSettings
    {
        public static bool ShowSleepEvents
        {
            get => Preferences.Get("ShowSleepEvents", true);
            set => Preferences.Set("ShowSleepEvents", value);
        }

        public static int LastSelectedEventType
        {
            // Stored as a plain int with no range check, so any int written here reads back
            // unchanged.
            get => Preferences.Get("LastSelectedEventType", 2);
            set => Preferences.Set("LastSelectedEventType", value);
        }

        public static bool ShowStatsAsTiles
        {
            get => Preferences.Get("ShowStatsAsTiles", false);
            set => Preferences.Set("ShowStatsAsTiles", value);
        }

        public static EventNumberingTypeEnum EventNumberingType
        {
            // The enum is stored as its int value, so renumbering EventNumberingTypeEnum members
            // would change how saved values read back; when unset it reads EndToEnd.
            get => (EventNumberingTypeEnum)Preferences.Get("EventNumberingType", (int) EventNumberingTypeEnum.EndToEnd);
            set => Preferences.Set("EventNumberingType", (int) value);
        }

        public static bool ShowLastEventsForYesterday
        {
            get => Preferences.Get("ShowLastEventsForYesterday", false);
            set => Preferences.Set("ShowLastEventsForYesterday", value);
        }

        public static bool ShowTimeFromSleepStartAndEnd
        {
            get => Preferences.Get("ShowTimeFromSleepStartAndEnd", true);
            set => Preferences.Set("ShowTimeFromSleepStartAndEnd", value);
        }
    }
}
