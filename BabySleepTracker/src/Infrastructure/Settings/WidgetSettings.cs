/*
 * Holds widget and custom-notification flags, stored notification ids, cached stats strings and
 * chosen event category ids as static properties. Each property is read and written straight
 * through Xamarin.Essentials Preferences under a key equal to the property's own name. Nothing is
 * kept in memory, so every get reads the stored value and every set persists it at once. Renaming
 * a property changes its key and leaves the previously saved value unread.
 */
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class WidgetSettings
    {
        /// <summary>
        /// Every flag in this class reads false until it has been set once.
        /// </summary>
        public static bool IsCustomNotificationHelloFired
        {
            get => Preferences.Get(nameof(IsCustomNotificationHelloFired), defaultValue: false);
            set => Preferences.Set(nameof(IsCustomNotificationHelloFired), value);
        }

        public static bool IsCustomNotificationEnabled
        {
            get => Preferences.Get(nameof(IsCustomNotificationEnabled), defaultValue: false);
            set => Preferences.Set(nameof(IsCustomNotificationEnabled), value);
        }

        public static bool Widget_IsEventsNotificationEnabled
        {
            get => Preferences.Get(nameof(Widget_IsEventsNotificationEnabled), defaultValue: false);
            set => Preferences.Set(nameof(Widget_IsEventsNotificationEnabled), value);
        }

        public static bool Widget_IsEventsNotificationHelloFired
        {
            get => Preferences.Get(nameof(Widget_IsEventsNotificationHelloFired), defaultValue: false);
            set => Preferences.Set(nameof(Widget_IsEventsNotificationHelloFired), value);
        }

        /// <summary>
        /// Notification ids read as an empty string until an id has been stored.
        /// </summary>
        public static string SleepNotificationId
        {
            get => Preferences.Get(nameof(SleepNotificationId), defaultValue: string.Empty);
            set => Preferences.Set(nameof(SleepNotificationId), value);
        }
        
        public static string Widget_EventsNotificationId
        {
            get => Preferences.Get(nameof(Widget_EventsNotificationId), defaultValue: string.Empty);
            set => Preferences.Set(nameof(Widget_EventsNotificationId), value);
        }
        
        public static string WidgetSleepStats
        {
            // Unlike the other strings, the sleep stats default to "0" rather than an empty
            // string.
            get => Preferences.Get(nameof(WidgetSleepStats), defaultValue: "0");
            set => Preferences.Set(nameof(WidgetSleepStats), value);
        }
        
        public static string Widget_WidgetEventStats
        {
            get => Preferences.Get(nameof(Widget_WidgetEventStats), defaultValue: string.Empty);
            set => Preferences.Set(nameof(Widget_WidgetEventStats), value);
        }

        public static bool IsWidgetCategoryIdForActionHelloFired
        {
            get => Preferences.Get(nameof(IsWidgetCategoryIdForActionHelloFired), defaultValue: false);
            set => Preferences.Set(nameof(IsWidgetCategoryIdForActionHelloFired), value);
        }
        
        /// <summary>
        /// Both category ids read 0 when nothing has been stored; callers get 0 back rather than a
        /// missing value.
        /// </summary>
        public static int WidgetCategoryIdForAction
        {
            get => Preferences.Get(nameof(WidgetCategoryIdForAction), defaultValue: 0);
            set => Preferences.Set(nameof(WidgetCategoryIdForAction), value);
        }
        
        public static int WidgetCategoryIdForAction2
        {
            get => Preferences.Get(nameof(WidgetCategoryIdForAction2), defaultValue: 0);
            set => Preferences.Set(nameof(WidgetCategoryIdForAction2), value);
        }

        public static bool Widget_IsBatteryConfirmationFired
        {
            get => Preferences.Get(nameof(Widget_IsBatteryConfirmationFired), defaultValue: false);
            set => Preferences.Set(nameof(Widget_IsBatteryConfirmationFired), value);
        }
    }
}
