/*
 * Maps app settings, permission states and statistics keys to the text shown in the UI, mostly by
 * reading strings from LocalizedResources. It also lists the app's supported cultures and turns a
 * stored language code into a CultureInfo. Every method is a stateless switch: enum mappings fall
 * back to the member name, while the string-key mappings fall back to an empty string or a
 * literal. Several arms share one resource across methods, so editing one resource text changes
 * more than one screen.
 */
using System.Collections.Generic;
using System.Globalization;
using BabySleepTracker.Features.Norms.Editor.Models;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class L10nHelper
    {
        /// <summary>
        /// Returns the enum member's name unchanged, with no resource lookup, so the text is the
        /// same in every language.
        /// </summary>
        public static string GetSocialNetworkLocalization(SocialNetworkEnum enumValue)
        {
            return enumValue.ToString();
        }

        /// <summary>
        /// A new array of four cultures is built on each call. Its codes are exactly those that
        /// GetCultureForLocalization matches, with English as that method's fallback, so each
        /// culture listed here maps back to itself.
        /// </summary>
        public static IEnumerable<CultureInfo> GetCulturesForApp()
        {
            return new[]
            {
                new CultureInfo("en"),
                new CultureInfo("es"),
                new CultureInfo("ru"),
                new CultureInfo("uk"),
            };
        }

        /// <summary>
        /// The title is the culture's own name for itself, not its name in the current UI language:
        /// "ru" yields the Russian name written in Russian, and any unmatched code yields the
        /// native name of English.
        /// </summary>
        public static string GetSelectedLanguageTitle(string language)
        {
            return GetCultureForLocalization(language).NativeName;
        }

        /// <summary>
        /// Matching is exact and case-sensitive on the whole string: "es" gives Spanish, but
        /// "es-ES", "ES", an empty string or null all fall to the discard arm and give English.
        /// </summary>
        public static CultureInfo GetCultureForLocalization(string locale)
        {
            return locale switch
            {
                "es" => new CultureInfo("es"),
                "ru" => new CultureInfo("ru"),
                "uk" => new CultureInfo("uk"),
                _ => new CultureInfo("en"),
            };
        }

        /// <summary>
        /// Denied and Restricted share the denied text, and Disabled is shown as not determined.
        /// Any other status, such as Unknown, falls back to the enum member name without
        /// localization.
        /// </summary>
        public static string GetAppTransparencyTitle(PermissionStatus enumValue)
        {
            return enumValue switch
            {
                PermissionStatus.Granted => LocalizedResources.AppTransparency_Authorized,
                PermissionStatus.Denied => LocalizedResources.AppTransparency_Denied,
                PermissionStatus.Restricted => LocalizedResources.AppTransparency_Denied,
                PermissionStatus.Disabled => LocalizedResources.AppTransparency_NotDetermined,
                _ => enumValue.ToString(),
            };
        }

        /// <summary>
        /// Auto is labelled with the short system-theme text, and unmatched values show their enum
        /// name.
        /// </summary>
        public static string GetAppThemeLocalization(ThemeEnum enumValue)
        {
            return enumValue switch
            {
                ThemeEnum.Light => LocalizedResources.Theme_LightShort,
                ThemeEnum.Dark => LocalizedResources.Theme_DarkShort,
                ThemeEnum.Auto => LocalizedResources.Theme_SystemShort,
                _ => enumValue.ToString(),
            };
        }

        /// <summary>
        /// FromMidnight uses the same resource that GetDayCalculationLocalization uses for
        /// Midnight, so that option reads the same in both settings.
        /// </summary>
        public static string GetEventDayCalculationLocalization(EventDayCalculationEnum enumValue)
        {
            return enumValue switch
            {
                EventDayCalculationEnum.SimilarSleeps => LocalizedResources.EventDayCalculation_Similar,
                EventDayCalculationEnum.FromMidnight => LocalizedResources.DayCalculation_FromMidnight,
                _ => enumValue.ToString(),
            };
        }

        /// <summary>
        /// None and EndToEnd reuse the two resources that GetSleepNumberingLocalization uses, so
        /// changing either resource text changes both settings screens.
        /// </summary>
        public static string GetEventNumberingLocalization(EventNumberingTypeEnum enumValue)
        {
            return enumValue switch
            {
                EventNumberingTypeEnum.None => LocalizedResources.Disabled_Female,
                EventNumberingTypeEnum.EndToEnd => LocalizedResources.Settings_SleepNumbering_Through,
                EventNumberingTypeEnum.SeparateByTime => LocalizedResources.Settings_EventNumbering_SeparateByTime,
                EventNumberingTypeEnum.SeparateByCategory => LocalizedResources.Settings_EventNumbering_SeparateByCategory,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// Only Separate has its own resource here; the other two labels are shared with event
        /// numbering.
        /// </summary>
        public static string GetSleepNumberingLocalization(SleepNumberingTypeEnum enumValue)
        {
            return enumValue switch
            {
                SleepNumberingTypeEnum.None => LocalizedResources.Disabled_Female,
                SleepNumberingTypeEnum.EndToEnd => LocalizedResources.Settings_SleepNumbering_Through,
                SleepNumberingTypeEnum.Separate => LocalizedResources.Settings_SleepNumbering_Separate,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// Builds the label from the caller's category text and a fixed stats key. For example,
        /// "es_day_duration" with category "Feeding" gives "Feeding (" + Duration in lower case +
        /// "): " + PerDay. Only Total and Duration are lowercased, using the current culture's
        /// rules; PerNight and PerDay are used as stored. An unrecognized key yields an empty
        /// string, not an error.
        /// </summary>
        public static string GetEventStatsLocalization(string statsType, string eventCategoryText)
        {
            return statsType switch
            {
                "es_total_count" => eventCategoryText + ": " + LocalizedResources.Total.ToLower(),
                "es_night_count" => eventCategoryText + ": " + LocalizedResources.PerNight,
                "es_day_count" => eventCategoryText + ": " + LocalizedResources.PerDay,
                "es_total_duration" => eventCategoryText + " (" + LocalizedResources.Duration.ToLower() + "): " + LocalizedResources.Total.ToLower(),
                "es_night_duration" => eventCategoryText + " (" + LocalizedResources.Duration.ToLower() + "): " + LocalizedResources.PerNight,
                "es_day_duration" => eventCategoryText + " (" + LocalizedResources.Duration.ToLower() + "): " + LocalizedResources.PerDay,
                _ => string.Empty
            };
        }

        /// <summary>
        /// Maps sleep-statistics keys to resource text. The numbered keys cover positions 1 to 6
        /// for both day and night, so a seventh position or any other unlisted key returns the
        /// literal, unlocalized "Unknown". The key for the last night wake maps to an empty string,
        /// so it shows a blank label rather than "Unknown".
        /// </summary>
        public static string SleepStats(string statsType)
        {
            return statsType switch
            {
                "ss_sleep_and_wake_duration" => LocalizedResources.TotalSleepAndWakesDuration,
                "ss_sleep_duration" => LocalizedResources.TotalSleepDuration,
                "ss_day_sleep_duration" => LocalizedResources.DaySleep,
                "ss_average_day_sleep_duration" => LocalizedResources.Stats_AverageDaySleep,
                "ss_night_sleep_duration" => LocalizedResources.NightSleep,
                "ss_average_night_sleep_duration" => LocalizedResources.Stats_AverageNightSleep,
                "ss_wake_duration" => LocalizedResources.Wake,
                "ss_day_wake_duration" => LocalizedResources.Stats_DayWake,
                "ss_average_day_wake_duration" => LocalizedResources.Stats_AverageDayWake,
                "ss_night_wake_duration" => LocalizedResources.Stats_NightWake,
                "ss_average_night_wake_duration" => LocalizedResources.Stats_AverageNightWake,
                "ss_wake_first_day_duration" => LocalizedResources.Statistics_WakeAfterNight,
                "ss_wake_last_day_duration" => LocalizedResources.Statistics_WakeBeforeNight,
                "ss_wake_last_night_duration" => "",
                "ss_wake_between_1_2_day_duration" => LocalizedResources.WakeBetween1And2DaySleep,
                "ss_wake_between_2_3_day_duration" => LocalizedResources.WakeBetween2And3DaySleep,
                "ss_wake_between_3_4_day_duration" => LocalizedResources.WakeBetween3And4DaySleep,
                "ss_wake_between_4_5_day_duration" => LocalizedResources.WakeBetween4And5DaySleep,
                "ss_wake_between_5_6_day_duration" => LocalizedResources.WakeBetween5And6DaySleep,
                "ss_wake_between_1_2_night_duration" => LocalizedResources.WakeBetween1And2NightSleep,
                "ss_wake_between_2_3_night_duration" => LocalizedResources.WakeBetween2And3NightSleep,
                "ss_wake_between_3_4_night_duration" => LocalizedResources.WakeBetween3And4NightSleep,
                "ss_wake_between_4_5_night_duration" => LocalizedResources.WakeBetween4And5NightSleep,
                "ss_wake_between_5_6_night_duration" => LocalizedResources.WakeBetween5And6NightSleep,

                "ss_day_start_time" => LocalizedResources.Stats_Awakening,
                "ss_night_start_time" => LocalizedResources.Sleep_begin,

                "ss_day_sleep_count" => LocalizedResources.DaySleep_Count,
                "ss_night_sleep_count" => LocalizedResources.NightSleepCount,
                "ss_day_sleep_1_duration" => LocalizedResources.Stats_1DaySleepDuration,
                "ss_day_sleep_2_duration" => LocalizedResources.Stats_2DaySleepDuration,
                "ss_day_sleep_3_duration" => LocalizedResources.Stats_3DaySleepDuration,
                "ss_day_sleep_4_duration" => LocalizedResources.Stats_4DaySleepDuration,
                "ss_day_sleep_5_duration" => LocalizedResources.Stats_5DaySleepDuration,
                "ss_day_sleep_6_duration" => LocalizedResources.Stats_6DaySleepDuration,
                "ss_night_sleep_1_duration" => LocalizedResources.Stats_1NightSleepDuration,
                "ss_night_sleep_2_duration" => LocalizedResources.Stats_2NightSleepDuration,
                "ss_night_sleep_3_duration" => LocalizedResources.Stats_3NightSleepDuration,
                "ss_night_sleep_4_duration" => LocalizedResources.Stats_4NightSleepDuration,
                "ss_night_sleep_5_duration" => LocalizedResources.Stats_5NightSleepDuration,
                "ss_night_sleep_6_duration" => LocalizedResources.Stats_6NightSleepDuration,
                "ss_day_sleep_1_start_time" => LocalizedResources.Stats_1DaySleepStart,
                "ss_day_sleep_2_start_time" => LocalizedResources.Stats_2DaySleepStart,
                "ss_day_sleep_3_start_time" => LocalizedResources.Stats_3DaySleepStart,
                "ss_day_sleep_4_start_time" => LocalizedResources.Stats_4DaySleepStart,
                "ss_day_sleep_5_start_time" => LocalizedResources.Stats_5DaySleepStart,
                "ss_day_sleep_6_start_time" => LocalizedResources.Stats_6DaySleepStart,
                "ss_night_sleep_1_start_time" => LocalizedResources.Stats_1NightSleepStart,
                "ss_night_sleep_2_start_time" => LocalizedResources.Stats_2NightSleepStart,
                "ss_night_sleep_3_start_time" => LocalizedResources.Stats_3NightSleepStart,
                "ss_night_sleep_4_start_time" => LocalizedResources.Stats_4NightSleepStart,
                "ss_night_sleep_5_start_time" => LocalizedResources.Stats_5NightSleepStart,
                "ss_night_sleep_6_start_time" => LocalizedResources.Stats_6NightSleepStart,
                _ => "Unknown"
            };
        }

        /// <summary>
        /// Several arms reuse resources from SleepStats (DaySleep_Count, NightSleepCount,
        /// Stats_DayWake, Stats_NightWake), so the norm editor and the statistics list use the same
        /// wording for those measures.
        /// </summary>
        public static string GetNormLocalization(NormInputTypeEnum enumValue)
        {
            return enumValue switch
            {
                NormInputTypeEnum.DaySleepDuration => LocalizedResources.DaySleep_Duration,
                NormInputTypeEnum.NightSleepDuration => LocalizedResources.NightSleep_Duration,
                NormInputTypeEnum.TotalWakeDuration => LocalizedResources.Wake_Duration,
                NormInputTypeEnum.DaySleepCount => LocalizedResources.DaySleep_Count,
                NormInputTypeEnum.NightSleepCount => LocalizedResources.NightSleepCount,
                NormInputTypeEnum.DayWakeDuration => LocalizedResources.Stats_DayWake,
                NormInputTypeEnum.NightWakeDuration => LocalizedResources.Stats_NightWake,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// DayFirst is labelled with the after-night text, and unmatched values fall back to the
        /// enum name.
        /// </summary>
        public static string GetDayCalculationLocalization(SleepDayCalculationEnum enumValue)
        {
            return enumValue switch
            {
                SleepDayCalculationEnum.DayFirst => LocalizedResources.DayCalculation_AfterNight,
                SleepDayCalculationEnum.Midnight => LocalizedResources.DayCalculation_FromMidnight,
                SleepDayCalculationEnum.NightFirst => LocalizedResources.DayCalculation_NightFirst,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// Shares the Auto and Manually resources with GetSyncAutomationLocalization.
        /// </summary>
        public static string GetTimeZoneModeLocalization(TimeZoneModeEnum enumValue)
        {
            return enumValue switch
            {
                TimeZoneModeEnum.Auto => LocalizedResources.Auto,
                TimeZoneModeEnum.Manual => LocalizedResources.Manually,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// Each format maps to its own resource, and unmatched values show the enum name.
        /// </summary>
        public static string GetTimeFormatLocalization(TimeFormatEnum enumValue)
        {
            return enumValue switch
            {
                TimeFormatEnum.H24 => LocalizedResources.DateTimeSettings_TimeFormat_24h,
                TimeFormatEnum.H12 => LocalizedResources.DateTimeSettings_TimeFormat_12h,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// These patterns are fixed literals, not resources, so every language shows the same
        /// dot-separated or slash-separated pattern.
        /// </summary>
        public static string GetDateFormatLocalization(DateFormatEnum enumValue)
        {
            return enumValue switch
            {
                DateFormatEnum.DDMMYYYY => "DD.MM.YYYY",
                DateFormatEnum.MMDDYYYY => "MM/DD/YYYY",
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// Unlike the other enum mappings here, an unmatched billing type yields an empty string
        /// instead of the enum name.
        /// </summary>
        public static string GetBillingLocalization(BillingTypeEnum enumValue)
        {
            return enumValue switch
            {
                BillingTypeEnum.Full => LocalizedResources.Billing_FullVersion,
                BillingTypeEnum.StatsWidgetSubscription => LocalizedResources.Billing_StatsSubscriptionAndWidget,
                BillingTypeEnum.StatsSubscription => LocalizedResources.Billing_StatsSubscription,
                _ => string.Empty
            };
        }

        /// <summary>
        /// Pairs with GetSyncAutomationHintLocalization: this method returns the short option name,
        /// and that one returns the explanatory hint for the same value.
        /// </summary>
        public static string GetSyncAutomationLocalization(SyncAutomationTypeEnum enumValue)
        {
            return enumValue switch
            {
                SyncAutomationTypeEnum.Manual => LocalizedResources.Manually,
                SyncAutomationTypeEnum.Auto => LocalizedResources.Auto,
                _ => enumValue.ToString()
            };
        }

        public static string GetSyncAutomationHintLocalization(SyncAutomationTypeEnum enumValue)
        {
            return enumValue switch
            {
                SyncAutomationTypeEnum.Manual => LocalizedResources.SyncAutomation_Manually_Hint,
                SyncAutomationTypeEnum.Auto => LocalizedResources.SyncAutomation_Auto_Hint,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// FutureSleep is shown with the planned-sleep text.
        /// </summary>
        public static string GetNotificationConditionSleepTypeLocalization(NotificationConditionSleepTypeEnum enumValue)
        {
            return enumValue switch
            {
                NotificationConditionSleepTypeEnum.DaySleep => LocalizedResources.DaySleep,
                NotificationConditionSleepTypeEnum.NightSleep => LocalizedResources.NightSleep,
                NotificationConditionSleepTypeEnum.FutureSleep => LocalizedResources.PlannedSleep,
                _ => enumValue.ToString()
            };
        }

        /// <summary>
        /// Each starting point maps to its own resource, and unmatched values show the enum name.
        /// </summary>
        public static string GetNotificationStartingPointLocalization(NotificationsStartingPointEnum enumValue)
        {
            return enumValue switch
            {
                NotificationsStartingPointEnum.AfterStart => LocalizedResources.FromStart,
                NotificationsStartingPointEnum.AfterEnd => LocalizedResources.FromEnd,
                NotificationsStartingPointEnum.BeforeStart => LocalizedResources.BeforeStart,
                _ => enumValue.ToString()
            };
        }
    }
}
