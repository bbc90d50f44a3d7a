/*
 * Event display preferences kept in Xamarin.Essentials Preferences. Each property reads its key
 * with a default and writes straight through on set. Most values are flags. The last selected type
 * is a raw int, and the numbering type is an enum stored as an int. The end interval is a string
 * that EventsHelper.EndInterval converts on every read.
 */
using BabySleepTracker.Data.Models.Enums;
using Xamarin.Essentials;

namespace BabySleepTracker.Data.Infrastructure.Settings
{
    public static class EventSettings
    {
        /// <summary>
        /// Настройка отображения событий сна
        /// </summary>
        public static bool ShowSleepEvents
        {
            get => Preferences.Get("ShowSleepEvents", true);
            set => Preferences.Set("ShowSleepEvents", value);
        }
        
        public static int LastSelectedEventType
        {
            // Stored as a plain int, not as the enum. It defaults to the Sleep category's numeric
            // value.
            get => Preferences.Get("LastSelectedEventType", (int)EventCategoryEnum.Sleep);
            set => Preferences.Set("LastSelectedEventType", value);
        }
        
        public static bool ShowStatsAsTiles
        {
            get => Preferences.Get("ShowStatsAsTiles", false);
            set => Preferences.Set("ShowStatsAsTiles", value);
        }
        
        public static EventNumberingTypeEnum EventNumberingType
        {
            // Numbering is per Day until changed, and it is stored as the enum's int value.
            get => (EventNumberingTypeEnum)Preferences.Get("EventNumberingType", (int)EventNumberingTypeEnum.Day);
            set => Preferences.Set("EventNumberingType", (int)value);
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
        
        public static string EventSettings_EndInterval
        {
            // The default "00:30" uses a shorter format than the TimeSpan.ToString defaults
            // elsewhere. Any value written here is converted by TimeSpanHelper.FromString on each
            // read of EventsHelper.EndInterval.
            get => Preferences.Get("EventSettings_EndInterval", "00:30");
            set => Preferences.Set("EventSettings_EndInterval", value);
        }
    }
}
