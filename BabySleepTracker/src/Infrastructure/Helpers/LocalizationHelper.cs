/*
 * Turns app enums and locale codes into text for the user, mostly by returning a
 * LocalizedResources property chosen by a switch. The methods share no state and none calls
 * another, except GetSelectedLanguageTitle, which builds on GetCultureForLocalization. Values a
 * switch does not list give an empty string, with one exception: GetEventStatsLocalization throws
 * instead. Several enum members map to the same resource, so a returned label cannot always be
 * traced back to a single value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BabySleepTracker.Areas.Norms.NormEditor.Models;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers
{
    /// <summary>
    /// Вспомогательные методы локализации.
    /// </summary>
    public static class LocalizationHelper
    {
        /// <summary>
        /// Получить название социальной сети.
        /// </summary>
        /// <param name="socialNetwork">Вид социальной сети.</param>
        /// <returns>Строка.</returns>
        public static string GetSocialNetworkLocalization(SocialNetworkEnum socialNetwork)
        {
            // Social network names are fixed brand strings rather than resource lookups, so they
            // read the same in every language. Any unlisted value returns an empty string.
            return socialNetwork switch
            {
                SocialNetworkEnum.Facebook => "Facebook",
                SocialNetworkEnum.Instagram => "Instagram",
                SocialNetworkEnum.Telegram => "Telegram",
                SocialNetworkEnum.Viber => "Viber",
                SocialNetworkEnum.Vk => "VK",
                SocialNetworkEnum.Whatsapp => "Whatsapp",
                SocialNetworkEnum.Discord => "Discord",
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Получить список доступных локализаций для приложения.
        /// </summary>
        /// <returns>Список локализаций.</returns>
        public static IEnumerable<CultureInfo> GetCulturesForApp()
        {
            // Builds three new specific cultures (US English, Russian, Ukrainian) on every call.
            // The caller gets a fresh array each time, so changes to it do not affect later calls.
            return new[]
            {
                new CultureInfo("en-US"),
                new CultureInfo("ru-RU"),
                new CultureInfo("uk-UA"),
            };
        }

        /// <summary>
        /// Получить локализованное название выбранного языка.
        /// </summary>
        /// <param name="language">Выбранный язык.</param>
        /// <returns>Название языка.</returns>
        public static string GetSelectedLanguageTitle(string language)
        {
            // NativeName is the language's name written in that language. For example, "ru" gives
            // the Russian name in Russian whatever the current UI language is.
            CultureInfo culture = GetCultureForLocalization(language);
            return culture.NativeName;
        }

        /// <summary>
        /// Получить культуру для локализации.
        /// </summary>
        /// <param name="locale">Локализация.</param>
        /// <returns>Культура.</returns>
        public static CultureInfo GetCultureForLocalization(string locale)
        {
            // Only "en", "ru" and "uk" are recognised, and the match is case-sensitive. Any other
            // string, including null or "EN", falls back to English. "en" and "ru" give neutral
            // cultures, while "uk" gives the specific "uk-UA". GetCulturesForApp, by contrast,
            // returns specific cultures for all three languages.
            switch (locale)
            {
                case "en":
                    return new CultureInfo("en");
                case "ru":
                    return new CultureInfo("ru");
                case "uk":
                    return new CultureInfo("uk-UA");
                default:
                    return new CultureInfo("en");
            }
        }

        /// <summary>
        /// Получить локализованное наименование состояния анонимности слежения за юзером в приложении.
        /// </summary>
        /// <param name="type">Состояние.</param>
        /// <returns>Название типа.</returns>
        public static string GetAppTransparencyTitle(AppTrackingEnum type)
        {
            // Restricted returns the same AppTransparency_Denied text as Denied, so the user sees
            // no difference between these two states. Any unlisted value returns an empty string.
            switch (type)
            {
                case AppTrackingEnum.Authorized:
                    return LocalizedResources.AppTransparency_Authorized;
                case AppTrackingEnum.Denied:
                    return LocalizedResources.AppTransparency_Denied;
                case AppTrackingEnum.Restricted:
                    return LocalizedResources.AppTransparency_Denied;
                case AppTrackingEnum.NotDetermined:
                    return LocalizedResources.AppTransparency_NotDetermined;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Локализованное название темы.
        /// </summary>
        /// <param name="theme">Тема.</param>
        /// <returns>Название.</returns>
        public static string GetAppThemeLocalization(ThemeEnum theme)
        {
            // Maps each of the three theme modes to its short label. Any other value returns an
            // empty string.
            switch (theme)
            {
                case ThemeEnum.Light:
                    return LocalizedResources.Theme_LightShort;
                case ThemeEnum.Dark:
                    return LocalizedResources.Theme_DarkShort;
                case ThemeEnum.SystemTheme:
                    return LocalizedResources.Theme_SystemShort;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Локализованное название нумерации событий.
        /// </summary>
        /// <param name="type">Тип нумерации.</param>
        /// <returns>Название.</returns>
        public static string GetEventNumberingLocalization(EventNumberingTypeEnum type)
        {
            // None reuses Disabled_Female, and EndToEnd reuses Settings_SleepNumbering_Through,
            // which is also shown for sleep numbering. Only the two Separate modes have
            // event-specific resources.
            switch (type)
            {
                case EventNumberingTypeEnum.None:
                    return LocalizedResources.Disabled_Female;
                case EventNumberingTypeEnum.EndToEnd:
                    return LocalizedResources.Settings_SleepNumbering_Through;
                case EventNumberingTypeEnum.SeparateByTime:
                    return LocalizedResources.Settings_EventNumbering_SeparateByTime;
                case EventNumberingTypeEnum.SeparateByCategory:
                    return LocalizedResources.Settings_EventNumbering_SeparateByCategory;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Локализованное название нумерации сна.
        /// </summary>
        /// <param name="type">Тип нумерации.</param>
        /// <returns>Название.</returns>
        public static string GetSleepNumberingLocalization(SleepNumberingTypeEnum type)
        {
            // None and EndToEnd return the same resources as the matching event numbering members.
            // Only Separate has a resource of its own.
            switch (type)
            {
                case SleepNumberingTypeEnum.None:
                    return LocalizedResources.Disabled_Female;
                case SleepNumberingTypeEnum.EndToEnd:
                    return LocalizedResources.Settings_SleepNumbering_Through;
                case SleepNumberingTypeEnum.Separate:
                    return LocalizedResources.Settings_SleepNumbering_Separate;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Локализованное название статистики событий.
        /// </summary>
        /// <param name="statType">Тип статистики.</param>
        /// <param name="eventCategoryText">Название раздела.</param>
        /// <returns>Название.</returns>
        public static string GetEventStatsLocalization(
            int statType,
            string eventCategoryText)
        {
            // The int is cast without a range check. A number that matches no
            // EventsStatsPeriodEnum member reaches default and throws ArgumentOutOfRangeException,
            // unlike the other methods here, which return an empty string. Lower-casing calls
            // ToLower without a culture argument, so it uses the current culture.
            var stats = (EventsStatsPeriodEnum)statType;
            switch (stats)
            {
                case EventsStatsPeriodEnum.TotalEvents:
                    // Count variants build "category: period". Only Total is lower-cased; PerNight
                    // and PerDay are inserted as stored.
                    return eventCategoryText + ": " + LocalizedResources.Total.ToLower();
                case EventsStatsPeriodEnum.EventsPerNight:
                    return eventCategoryText + ": " + LocalizedResources.PerNight;
                case EventsStatsPeriodEnum.EventsPerDay:
                    return eventCategoryText + ": " + LocalizedResources.PerDay;
                case EventsStatsPeriodEnum.DurationTotal:
                    // Duration variants put the lower-cased Duration text in parentheses before
                    // the colon. For a category text "Feeding" and DurationPerDay, the result is
                    // "Feeding (" + duration + "): " + PerDay.
                    return eventCategoryText + " (" + LocalizedResources.Duration.ToLower() + "): " + LocalizedResources.Total.ToLower();
                case EventsStatsPeriodEnum.DurationPerNight:
                    return eventCategoryText + " (" + LocalizedResources.Duration.ToLower() + "): " + LocalizedResources.PerNight;
                case EventsStatsPeriodEnum.DurationPerDay:
                    return eventCategoryText + " (" + LocalizedResources.Duration.ToLower() + "): " + LocalizedResources.PerDay;
                default:
                    throw new ArgumentOutOfRangeException(nameof(stats), stats, null);
            }
        }

        /// <summary>
        /// Локализованное название выбранной статистики.
        /// </summary>
        /// <param name="statsStatsType">Тип статистики.</param>
        /// <returns>Название статистики.</returns>
        public static string GetShortStatsLocalization(ShortReviewStatsTypeEnum statsStatsType)
        {
            // Takes the enum directly, so no cast is needed, and any unlisted value returns an
            // empty string. Ordinal labels exist only for the first to fifth day sleeps, for both
            // duration and start time, and for the first and second night sleep durations.
            switch (statsStatsType)
            {
                case ShortReviewStatsTypeEnum.TotalSleepAndWakesDuration:
                    return LocalizedResources.TotalSleepAndWakesDuration;
                case ShortReviewStatsTypeEnum.TotalSleepDuration:
                    return LocalizedResources.TotalSleepDuration;
                case ShortReviewStatsTypeEnum.DaySleepsSummary:
                    return LocalizedResources.DaySleep;
                case ShortReviewStatsTypeEnum.DayAverageSleepDuration:
                    return LocalizedResources.Common_AverageDaySleep;
                case ShortReviewStatsTypeEnum.NightSleepsSummary:
                    return LocalizedResources.NightSleep;
                case ShortReviewStatsTypeEnum.NightAverageSleepDuration:
                    return LocalizedResources.Common_AverageNightSleep;
                case ShortReviewStatsTypeEnum.WakesSummary:
                    return LocalizedResources.Wake;
                case ShortReviewStatsTypeEnum.DayWakeSummary:
                    return LocalizedResources.Common_DayWake;
                case ShortReviewStatsTypeEnum.DayAverageWakeDuration:
                    return LocalizedResources.Common_AverageDayWake;
                case ShortReviewStatsTypeEnum.NightWakeSummary:
                    return LocalizedResources.Common_NightWake;
                case ShortReviewStatsTypeEnum.NightAverageWakeDuration:
                    return LocalizedResources.Common_AverageNightWake;
                case ShortReviewStatsTypeEnum.WakeAfterLastNightSleep:
                    return LocalizedResources.Statistics_WakeAfterNight;
                case ShortReviewStatsTypeEnum.WakeBeforeFirstNightSleep:
                    return LocalizedResources.Statistics_WakeBeforeNight;
                case ShortReviewStatsTypeEnum.WakeAfterFirstSleepUpTo2Hours:
                    return LocalizedResources.WakeBetween1And2DaySleep;
                case ShortReviewStatsTypeEnum.WakeAfterFirstSleepFrom2To3Hours:
                    return LocalizedResources.WakeBetween2And3DaySleep;
                case ShortReviewStatsTypeEnum.NumberOfAwakenings:
                    return LocalizedResources.Common_Awakening;
                case ShortReviewStatsTypeEnum.NumberOfFallAsleeps:
                    return LocalizedResources.Sleep_begin;
                case ShortReviewStatsTypeEnum.NightWakeCount:
                    return LocalizedResources.Common_NightSleepEventsCount;
                case ShortReviewStatsTypeEnum.DayWakeCount:
                    return LocalizedResources.Common_DayEventsCount;
                case ShortReviewStatsTypeEnum.DaySleepCount:
                    return LocalizedResources.DaySleepCount;
                case ShortReviewStatsTypeEnum.NightSleepCount:
                    return LocalizedResources.NightSleepCount;
                case ShortReviewStatsTypeEnum.FirstDaySleepDuration:
                    return LocalizedResources.Stats_1DaySleepDuration;
                case ShortReviewStatsTypeEnum.SecondDaySleepDuration:
                    return LocalizedResources.Stats_2DaySleepDuration;
                case ShortReviewStatsTypeEnum.ThirdDaySleepDuration:
                    return LocalizedResources.Stats_3DaySleepDuration;
                case ShortReviewStatsTypeEnum.ForthDaySleepDuration:
                    return LocalizedResources.Stats_4DaySleepDuration;
                case ShortReviewStatsTypeEnum.FifthDaySleepDuration:
                    return LocalizedResources.Stats_5DaySleepDuration;
                case ShortReviewStatsTypeEnum.FirstNightSleepDuration:
                    return LocalizedResources.Stats_1NightSleepDuration;
                case ShortReviewStatsTypeEnum.SecondNightSleepDuration:
                    return LocalizedResources.Stats_2NightSleepDuration;
                case ShortReviewStatsTypeEnum.FirstDaySleepTime:
                    return LocalizedResources.Stats_1DaySleepStart;
                case ShortReviewStatsTypeEnum.SecondDaySleepTime:
                    return LocalizedResources.Stats_2DaySleepStart;
                case ShortReviewStatsTypeEnum.ThirdDaySleepTime:
                    return LocalizedResources.Stats_3DaySleepStart;
                case ShortReviewStatsTypeEnum.ForthDaySleepTime:
                    return LocalizedResources.Stats_4DaySleepStart;
                case ShortReviewStatsTypeEnum.FifthDaySleepTime:
                    return LocalizedResources.Stats_5DaySleepStart;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Локализованное название выбранной статистики.
        /// </summary>
        /// <param name="type">Тип статистики.</param>
        /// <returns>Название статистики.</returns>
        public static string GetSleepListStatsLocalization(int type)
        {
            // The int is cast like in GetEventStatsLocalization, but an unknown value returns an
            // empty string instead of throwing. The members this enum shares with
            // ShortReviewStatsTypeEnum return the same resources as in GetShortStatsLocalization.
            // The two switches are separate, so an edit to one does not carry over to the other.
            SleepListStatsTypeEnum statsType = (SleepListStatsTypeEnum)type;

            switch (statsType)
            {
                case SleepListStatsTypeEnum.TotalSleepAndWakesDuration:
                    return LocalizedResources.TotalSleepAndWakesDuration;
                case SleepListStatsTypeEnum.TotalSleepDuration:
                    return LocalizedResources.TotalSleepDuration;
                case SleepListStatsTypeEnum.DaySleepsSummary:
                    return LocalizedResources.DaySleep;
                case SleepListStatsTypeEnum.DayAverageSleepDuration:
                    return LocalizedResources.Common_AverageDaySleep;
                case SleepListStatsTypeEnum.NightSleepsSummary:
                    return LocalizedResources.NightSleep;
                case SleepListStatsTypeEnum.NightAverageSleepDuration:
                    return LocalizedResources.Common_AverageNightSleep;
                case SleepListStatsTypeEnum.WakesSummary:
                    return LocalizedResources.Wake;
                case SleepListStatsTypeEnum.DayWakeSummary:
                    return LocalizedResources.Common_DayWake;
                case SleepListStatsTypeEnum.DayAverageWakeDuration:
                    return LocalizedResources.Common_AverageDayWake;
                case SleepListStatsTypeEnum.NightWakeSummary:
                    return LocalizedResources.Common_NightWake;
                case SleepListStatsTypeEnum.NightAverageWakeDuration:
                    return LocalizedResources.Common_AverageNightWake;
                case SleepListStatsTypeEnum.WakeAfterLastNightSleep:
                    return LocalizedResources.Statistics_WakeAfterNight;
                case SleepListStatsTypeEnum.WakeBeforeFirstNightSleep:
                    return LocalizedResources.Statistics_WakeBeforeNight;
                case SleepListStatsTypeEnum.NumberOfAwakenings:
                    return LocalizedResources.Common_Awakening;
                case SleepListStatsTypeEnum.NumberOfFallAsleeps:
                    return LocalizedResources.Sleep_begin;
                case SleepListStatsTypeEnum.DaySleepCount:
                    return LocalizedResources.DaySleepCount;
                case SleepListStatsTypeEnum.NightSleepCount:
                    return LocalizedResources.NightSleepCount;
                case SleepListStatsTypeEnum.NightWakeCount:
                    return LocalizedResources.Common_NightSleepEventsCount;
                case SleepListStatsTypeEnum.DayWakeCount:
                    return LocalizedResources.Common_DayEventsCount;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Получить локализацию нормы.
        /// </summary>
        /// <param name="normType">Тип нормы.</param>
        /// <returns>Строка.</returns>
        public static string GetNormLocalization(NormInputTypeEnum normType)
        {
            // Day and night sleep durations and total wake duration use dedicated *_Duration
            // resources. DayWakeDuration and NightWakeDuration reuse the general day and night
            // wake labels, and the two counts share their labels with the statistics methods. Any
            // other value returns an empty string.
            return normType switch
            {
                NormInputTypeEnum.DaySleepDuration => LocalizedResources.DaySleep_Duration,
                NormInputTypeEnum.NightSleepDuration => LocalizedResources.NightSleep_Duration,
                NormInputTypeEnum.TotalWakeDuration => LocalizedResources.Wake_Duration,
                NormInputTypeEnum.DaySleepCount => LocalizedResources.DaySleepCount,
                NormInputTypeEnum.NightSleepCount => LocalizedResources.NightSleepCount,
                NormInputTypeEnum.DayWakeDuration => LocalizedResources.Common_DayWake,
                NormInputTypeEnum.NightWakeDuration => LocalizedResources.Common_NightWake,
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Получить локализацию расчета дня.
        /// </summary>
        /// <param name="dayCalculation">Тип расчета.</param>
        /// <returns>Строка.</returns>
        public static string GetDayCalculationLocalization(DayCalculationEnum dayCalculation)
        {
            // Only AfterNight and FromMidnight have labels. Any other value returns an empty
            // string.
            return dayCalculation switch
            {
                DayCalculationEnum.AfterNight => LocalizedResources.DayCalculation_AfterNight,
                DayCalculationEnum.FromMidnight => LocalizedResources.DayCalculation_FromMidnight,
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Получить локализованное значение вопроса.
        /// </summary>
        /// <param name="localizationId">Идентификатор локализации.</param>
        /// <returns>Название.</returns>
        public static string GetFaqLocalization(int localizationId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Получить локализацию режима установки часового пояса.
        /// </summary>
        /// <param name="timeZoneMode">Тип установки.</param>
        /// <returns>Строка.</returns>
        public static string GetTimeZoneModeLocalization(TimeZoneModeEnum timeZoneMode)
        {
            // Maps the two modes to the generic Auto and Manually resources rather than
            // timezone-specific strings. Any other value returns an empty string.
            return timeZoneMode switch
            {
                TimeZoneModeEnum.Automatically => LocalizedResources.Auto,
                TimeZoneModeEnum.Manually => LocalizedResources.Manually,
                _ => string.Empty
            };
        }
        
        /// <summary>
        /// Получить локализацию типа билинга.
        /// </summary>
        /// <param name="billingType">Тип.</param>
        /// <returns>Строка.</returns>
        public static string GetBillingLocalization(BillingTypeEnum billingType)
        {
            // Each of the three billing kinds has its own Billing_* resource. Any other value
            // returns an empty string.
            return billingType switch
            {
                BillingTypeEnum.FullVersion => LocalizedResources.Billing_FullVersion,
                BillingTypeEnum.StatsSubscriptionAndWidget => LocalizedResources.Billing_StatsSubscriptionAndWidget,
                BillingTypeEnum.StatsSubscription => LocalizedResources.Billing_StatsSubscription,
                _ => string.Empty
            };
        }
    }
}
