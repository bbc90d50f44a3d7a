/*
 * Holds notification settings. Interval and duration values are stored as strings in
 * Xamarin.Essentials Preferences under their property names, NotificationId is a stored int, and
 * four notification ids are constants that are never stored. Nothing here parses or validates the
 * strings, so callers turn them into times and get back whatever text was last written. Day and
 * night settings mirror each other: each pairs a start interval and an end interval with its own
 * fixed id.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class NotificationsPreferences
    {
        // identifiers
        public static int NotificationId
        {
            // Defaults to 1 and is only stored and read here; nothing in this class increments it,
            // so any uniqueness depends on whoever sets it.
            get => Preferences.Get(nameof(NotificationId), 1);
            set => Preferences.Set(nameof(NotificationId), value);
        }
        
        // interval notifications
        public static string Notifications_AfterDaySleepStart_Interval
        {
            get => Preferences.Get(nameof(Notifications_AfterDaySleepStart_Interval), "00:00");
            set => Preferences.Set(nameof(Notifications_AfterDaySleepStart_Interval), value);
        }
        
        public static string Notifications_AfterDaySleepEnd_Interval
        {
            get => Preferences.Get(nameof(Notifications_AfterDaySleepEnd_Interval), "00:00");
            set => Preferences.Set(nameof(Notifications_AfterDaySleepEnd_Interval), value);
        }
        
        /// <summary>
        /// These ids are expression-bodied and not persisted, so each call returns the same value
        /// and Preferences cannot change them.
        /// </summary>
        public static int DaySleepStartNotification_Id => 10000;
        
        public static int DaySleepEndNotification_Id => 10001;
        
        // interval Night notifications
        public static string Notifications_AfterNightSleepStart_Interval
        {
            get => Preferences.Get(nameof(Notifications_AfterNightSleepStart_Interval), "00:00");
            set => Preferences.Set(nameof(Notifications_AfterNightSleepStart_Interval), value);
        }
        
        public static string Notifications_AfterNightSleepEnd_Interval
        {
            get => Preferences.Get(nameof(Notifications_AfterNightSleepEnd_Interval), "00:00");
            set => Preferences.Set(nameof(Notifications_AfterNightSleepEnd_Interval), value);
        }
        
        public static int NightSleepStartNotification_Id => 10002;
        
        public static int NightSleepEndNotification_Id => 10003;

        // duration of notifications
        public static string Notifications_LastNotificationDuration
        {
            get => Preferences.Get(nameof(Notifications_LastNotificationDuration), "02:00");
            set => Preferences.Set(nameof(Notifications_LastNotificationDuration), value);
        }
        
        public static string LastWakeNotificationDuration
        {
            get => Preferences.Get(nameof(LastWakeNotificationDuration), "03:00");
            set => Preferences.Set(nameof(LastWakeNotificationDuration), value);
        }
    }
}
