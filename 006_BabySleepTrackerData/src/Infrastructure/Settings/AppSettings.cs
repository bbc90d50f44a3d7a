/*
 * App-wide preferences kept in Xamarin.Essentials Preferences under fixed string keys. Each getter
 * returns the stored value or the given default when the key is absent, and each setter writes
 * straight through, with no caching. Enums are stored as their int values, so renumbering an
 * enum's members changes the meaning of values already saved. Time-of-day bounds are kept as
 * TimeSpan strings, and callers parse them.
 */
using System;
using BabySleepTracker.Data.Models.Enums;
using Xamarin.Essentials;

namespace BabySleepTracker.Data.Infrastructure.Settings
{
    public static class AppSettings
    {
        public static StoreEnum StoreForPublish
        {
            // Huawei is used until a store is written. An int with no matching member still casts
            // without error.
            get => (StoreEnum)Preferences.Get("StoreForPublish", (int)StoreEnum.Huawei);
            set => Preferences.Set("StoreForPublish", (int)value);
        }
        
        public static int AppOpenedCount
        {
            // Incrementing takes a separate get and set, so one increment is two preference
            // accesses.
            get => Preferences.Get("AppOpenedCount", 0);
            set => Preferences.Set("AppOpenedCount", value);
        }

        public static DayCalculationEnum DayCalculation
        {
            // When the key is absent, the value is whatever DayCalculationEnum value 0 is.
            get => (DayCalculationEnum)Preferences.Get("DayCalculation", 0);
            set => Preferences.Set("DayCalculation", (int)value);
        }

        public static DateTime LastAdvDate
        {
            // DateTime.MinValue is returned until an advert date is first stored.
            get => Preferences.Get("LastAdvDate", DateTime.MinValue);
            set => Preferences.Set("LastAdvDate", value);
        }
        
        public static bool IsAppTrackingDialogFired
        {
            get => Preferences.Get("IsAppTrackingDialogFired", false);
            set => Preferences.Set("IsAppTrackingDialogFired", value);
        }

        public static bool IsOnboardingFired
        {
            get => Preferences.Get("IsOnboardingFired", false);
            set => Preferences.Set("IsOnboardingFired", value);
        }
        
        public static bool IsStartAlgorithmFired
        {
            get => Preferences.Get("IsStartAlgorithmFired", false);
            set => Preferences.Set("IsStartAlgorithmFired", value);
        }
        
        public static int SelectedChildId
        {
            // Returns 0 until a child id is stored.
            get => Preferences.Get("SelectedChildId", 0);
            set => Preferences.Set("SelectedChildId", value);
        }
        
        public static int LastSelectedComparerScreen
        {
            get => Preferences.Get("LastSelectedComparerScreen", 0);
            set => Preferences.Set("LastSelectedComparerScreen", value);
        }
        
        public static bool IsCalculateDayWithNight
        {
            // Unlike most flags here, this one defaults to true.
            get => Preferences.Get("IsCalculateDayWithNight", true);
            set => Preferences.Set("IsCalculateDayWithNight", value);
        }
        
        public static string NightSleepBottomBound
        {
            // The default is TimeSpan.FromHours(18).ToString(), which is "18:00:00". Together with
            // the top bound's "06:00:00", the default window runs past midnight.
            get => Preferences.Get("NightSleepBottomBound", TimeSpan.FromHours(18).ToString());
            set => Preferences.Set("NightSleepBottomBound", value);
        }

        public static string NightSleepTopBound
        {
            // The default "06:00:00" is earlier than the bottom bound's default, so code that
            // compares the two must handle the wrap past midnight.
            get => Preferences.Get("NightSleepTopBound", TimeSpan.FromHours(6).ToString());
            set => Preferences.Set("NightSleepTopBound", value);
        }
        
        /// <summary>
        /// Обобщенная настройка. Отвечает за все типы мест сна.
        /// </summary>
        public static bool ShowSleepPlaces
        {
            get => Preferences.Get("ShowSleepPlaces", true);
            set => Preferences.Set("ShowSleepPlaces", value);
        }
        
        /// <summary>
        /// Обобщенная настройка. Отвечает за все типы событий-характеристик.
        /// </summary>
        public static bool ShowTags
        {
            get => Preferences.Get("ShowTags", true);
            set => Preferences.Set("ShowTags", value);
        }

        public static ThemeEnum CurrentTheme
        {
            // Pink is the theme until the user picks one, stored as its int value.
            get => (ThemeEnum)Preferences.Get("CurrentTheme", (int)ThemeEnum.Pink);
            set => Preferences.Set("CurrentTheme", (int)value);
        }
        
        public static string FreeStatsPeriodStart
        {
            // The default start is "18:00:00", one hour before the default end.
            get => Preferences.Get("FreeStatsPeriodStart", TimeSpan.FromHours(18).ToString());
            set => Preferences.Set("FreeStatsPeriodStart", value);
        }

        public static string FreeStatsPeriodEnd
        {
            // The default end is "19:00:00", so the default free period is one hour long.
            get => Preferences.Get("FreeStatsPeriodEnd", TimeSpan.FromHours(19).ToString());
            set => Preferences.Set("FreeStatsPeriodEnd", value);
        }

        public static DateTime FreeStatsLastUpdate
        {
            // DateTime.MinValue means no update has been stored yet.
            get => Preferences.Get("FreeStatsLastUpdate", DateTime.MinValue);
            set => Preferences.Set("FreeStatsLastUpdate", value);
        }
        
        public static bool WithSleepPlanning
        {
            get => Preferences.Get("WithSleepPlanning", false);
            set => Preferences.Set("WithSleepPlanning", value);
        }
    }
}
