/*
 * Keeps the app's persisted flags, counters, dates and user settings as static properties over the
 * Xamarin.Essentials key-value store. Each property is keyed by its own name through nameof. Enums
 * are stored as their int values, and the night-sleep bounds are stored as TimeSpan strings.
 * Setters in the Settings region also call UpdateSettingsEntry from PreferencesBase. The
 * OnSaveKeys and OnParseKeys overrides turn those same settings into a string dictionary and back.
 * BackupPreferences and BillingPreferences use the same store but take no part in that dictionary
 * round trip.
 */
using System;
using System.Collections.Generic;

using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Models.Enums;

using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences
{
    /// <summary>
    /// Properties in the first region are local state only: their setters skip UpdateSettingsEntry,
    /// and OnSaveKeys leaves them out. Every key here and in the two classes below is a bare
    /// property name. Renaming a property therefore stops it reading its earlier stored value, and
    /// two properties with the same name in these classes would share one entry.
    /// </summary>
    public sealed class AppPreferences : PreferencesBase
    {
        #region Properties

        /// <summary>
        /// Returns GooglePlay until something has been stored. Any stored int is cast back to
        /// StoreEnum without a range check.
        /// </summary>
        public static StoreEnum StoreForPublish
        {
            get => (StoreEnum)Xamarin.Essentials.Preferences.Get(nameof(StoreForPublish), (int)StoreEnum.GooglePlay);
            set => Xamarin.Essentials.Preferences.Set(nameof(StoreForPublish), (int)value);
        }

        public static int AppOpenedCount
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(AppOpenedCount), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(AppOpenedCount), value);
        }

        public static SleepDayCalculationEnum DayCalculation
        {
            get => (SleepDayCalculationEnum)Xamarin.Essentials.Preferences.Get(nameof(DayCalculation), (int)SleepDayCalculationEnum.DayFirst);
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(DayCalculation), (int)value);
                UpdateSettingsEntry();
            }
        }

        /// <summary>
        /// DateTime.MinValue is the default, so a caller can take that value to mean the date was
        /// never set.
        /// </summary>
        public static DateTime LastAdvDate
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(LastAdvDate), DateTime.MinValue);
            set => Xamarin.Essentials.Preferences.Set(nameof(LastAdvDate), value);
        }

        public static bool IsAppTrackingDialogFired
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsAppTrackingDialogFired), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsAppTrackingDialogFired), value);
        }

        public static bool IsOnboardingFired
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsOnboardingFired), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsOnboardingFired), value);
        }

        public static bool IsStartBillingFired
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsStartBillingFired), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsStartBillingFired), value);
        }

        public static bool IsStartAlgorithmFired
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsStartAlgorithmFired), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsStartAlgorithmFired), value);
        }

        public static bool IsStartLoginFired
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsStartLoginFired), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsStartLoginFired), value);
        }

        #endregion

        #region Settings

        public static string NightSleepBottomBound
        {
            // The default is TimeSpan.FromHours(18).ToString(), which is "18:00:00". The value is
            // kept as text, so readers must parse it, and the setter stores whatever string it is
            // given.
            get => Xamarin.Essentials.Preferences.Get(nameof(NightSleepBottomBound), TimeSpan.FromHours(18).ToString());
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(NightSleepBottomBound), value);
                UpdateSettingsEntry();
            }
        }

        public static string NightSleepTopBound
        {
            // Defaults to "06:00:00", in the same TimeSpan string form as the bottom bound.
            get => Xamarin.Essentials.Preferences.Get(nameof(NightSleepTopBound), TimeSpan.FromHours(6).ToString());
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(NightSleepTopBound), value);
                UpdateSettingsEntry();
            }
        }

        public static bool ShowSleepPlaces
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(ShowSleepPlaces), true);
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(ShowSleepPlaces), value);
                UpdateSettingsEntry();
            }
        }

        public static bool ShowTags
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(ShowTags), true);
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(ShowTags), value);
                UpdateSettingsEntry();
            }
        }

        public static ThemeEnum CurrentTheme
        {
            get => (ThemeEnum)Xamarin.Essentials.Preferences.Get(nameof(CurrentTheme), (int)ThemeEnum.Auto);
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(CurrentTheme), (int)value);
                UpdateSettingsEntry();
            }
        }

        public static bool WithSleepPlanning
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(WithSleepPlanning), false);
            set
            {
                Xamarin.Essentials.Preferences.Set(nameof(WithSleepPlanning), value);
                UpdateSettingsEntry();
            }
        }

        /// <summary>
        /// Writes each of the seven Settings-region values into dict under the same key names the
        /// store uses. Enums go in as their int in decimal text, booleans as "True" or "False", and
        /// the bounds as their stored strings. Existing entries with those keys are overwritten.
        /// </summary>
        protected override void OnSaveKeys(IDictionary<string, string> dict)
        {
            dict[nameof(DayCalculation)] = ((int)DayCalculation).ToString();
            dict[nameof(NightSleepBottomBound)] = NightSleepBottomBound;
            dict[nameof(NightSleepTopBound)] = NightSleepTopBound;
            dict[nameof(ShowSleepPlaces)] = ShowSleepPlaces.ToString();
            dict[nameof(ShowTags)] = ShowTags.ToString();
            dict[nameof(CurrentTheme)] = ((int)CurrentTheme).ToString();
            dict[nameof(WithSleepPlanning)] = WithSleepPlanning.ToString();
        }

        /// <summary>
        /// Reads the same seven keys back. Each call passes the same default the matching getter
        /// uses, so defaults here and in the getters must be changed together. Because the values
        /// are assigned through the setters, UpdateSettingsEntry runs once per setting, seven times
        /// in all.
        /// </summary>
        protected override void OnParseKeys(IDictionary<string, string> dict)
        {
            DayCalculation = (SleepDayCalculationEnum)DictionaryEntryParser.Get(dict, nameof(DayCalculation), (int)SleepDayCalculationEnum.DayFirst);
            NightSleepBottomBound = DictionaryEntryParser.Get(dict, nameof(NightSleepBottomBound), TimeSpan.FromHours(18).ToString());
            NightSleepTopBound = DictionaryEntryParser.Get(dict, nameof(NightSleepTopBound), TimeSpan.FromHours(6).ToString());
            ShowSleepPlaces = DictionaryEntryParser.Get(dict, nameof(ShowSleepPlaces), true);
            ShowTags = DictionaryEntryParser.Get(dict, nameof(ShowTags), true);

            CurrentTheme = (ThemeEnum)DictionaryEntryParser.Get(dict, nameof(CurrentTheme), (int)ThemeEnum.Auto);
            // InitTheme is queued to the main thread rather than run inline. It therefore runs
            // after CurrentTheme has already been stored and may run after the rest of this method
            // has finished.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                App.InitTheme();
            });

            WithSleepPlanning = DictionaryEntryParser.Get(dict, nameof(WithSleepPlanning), false);
        }

        #endregion
    }

    /// <summary>
    /// Holds migration state outside PreferencesBase, so nothing here passes through OnSaveKeys or
    /// OnParseKeys.
    /// </summary>
    public sealed class BackupPreferences
    {
        #region Properties

        public static string KeysForMigration
        {
            // Until a value is set, returns OtherConstant.NoData rather than null.
            get => Xamarin.Essentials.Preferences.Get(nameof(KeysForMigration), OtherConstant.NoData);
            set => Xamarin.Essentials.Preferences.Set(nameof(KeysForMigration), value);
        }

        public static DateTime LastMigrationBackupDate
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(LastMigrationBackupDate), DateTime.MinValue);
            set => Xamarin.Essentials.Preferences.Set(nameof(LastMigrationBackupDate), value);
        }

        #endregion
    }

    /// <summary>
    /// Holds billing state in the same store. Like BackupPreferences, it makes no
    /// UpdateSettingsEntry calls.
    /// </summary>
    public static class BillingPreferences
    {
        #region Properties

        public static bool NeedCheckPurchases
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(NeedCheckPurchases), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(NeedCheckPurchases), value);
        }

        public static BillingTypeEnum Billing_BillingState
        {
            // Stored as an int and cast back, defaulting to BillingTypeEnum.None.
            get => (BillingTypeEnum)Xamarin.Essentials.Preferences.Get(nameof(Billing_BillingState), (int)BillingTypeEnum.None);
            set => Xamarin.Essentials.Preferences.Set(nameof(Billing_BillingState), (int)value);
        }

        public static DateTime BillingInspectionDate
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(BillingInspectionDate), DateTime.MinValue);
            set => Xamarin.Essentials.Preferences.Set(nameof(BillingInspectionDate), value);
        }

        #endregion
    }
}
