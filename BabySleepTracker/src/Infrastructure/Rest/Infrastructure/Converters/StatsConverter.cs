/*
 * Converts three kinds of statistics settings between their database and API forms, and maps
 * numeric stats type codes to string aliases. Each ToApi/ToDb pair copies the same fields in both
 * directions, with the API's DbId going to the record's Id on the way in. The three alias methods
 * cast an int to the matching enum and pick a fixed string in a switch expression. Any value
 * without a case returns an empty string.
 */
using BabySleepTracker.Models.Api.Stats;
using BabySleepTracker.Models.Db.StatsSettings;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class StatsConverter
    {
        #region Api

        /// <summary>
        /// Copies both Type and TypeNew unchanged, so both type fields reach the API exactly as
        /// stored.
        /// </summary>
        public static SleepStatsApi ToApi(this SleepListSettingsDb db)
        {
            return new SleepStatsApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Type = db.Type,
                TypeNew = db.TypeNew,
                Order = db.Order,
                IsEnabled = db.IsEnabled
            };
        }

        /// <summary>
        /// Has the same shape as the sleep-list conversion but carries IsInFavorites instead of
        /// IsEnabled.
        /// </summary>
        public static ShortReviewStatsApi ToApi(this ShortReviewSettingsDb db)
        {
            return new ShortReviewStatsApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Type = db.Type,
                TypeNew = db.TypeNew,
                Order = db.Order,
                IsInFavorites = db.IsInFavorites
            };
        }

        /// <summary>
        /// Event settings carry both IsEnabled and IsInFavorites. They also carry the event
        /// category link in both its forms, EventCategoryId and EventCategoryIdForSync.
        /// </summary>
        public static EventsStatsApi ToApi(this EventListSettingsDb db)
        {
            return new EventsStatsApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Type = db.Type,
                TypeNew = db.TypeNew,
                Order = db.Order,
                IsEnabled = db.IsEnabled,
                IsInFavorites = db.IsInFavorites,
                EventCategoryId = db.EventCategoryId,
                EventCategoryIdForSync = db.EventCategoryIdForSync
            };
        }

        #endregion

        #region Db

        /// <summary>
        /// Each ToDb builds a fresh record and sets Id from the API's DbId, while the matching
        /// ToApi reads the record's DbId.
        /// </summary>
        public static SleepListSettingsDb ToDb(this SleepStatsApi api)
        {
            return new SleepListSettingsDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                Type = api.Type,
                TypeNew = api.TypeNew,
                Order = api.Order,
                IsEnabled = api.IsEnabled
            };
        }

        /// <summary>
        /// Mirrors the ShortReviewSettingsDb ToApi, field for field.
        /// </summary>
        public static ShortReviewSettingsDb ToDb(this ShortReviewStatsApi api)
        {
            return new ShortReviewSettingsDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                Type = api.Type,
                TypeNew = api.TypeNew,
                Order = api.Order,
                IsInFavorites = api.IsInFavorites
            };
        }

        /// <summary>
        /// Copies all nine fields back, including both category ids, without looking up the
        /// category.
        /// </summary>
        public static EventListSettingsDb ToDb(this EventsStatsApi api)
        {
            return new EventListSettingsDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                Type = api.Type,
                TypeNew = api.TypeNew,
                Order = api.Order,
                IsEnabled = api.IsEnabled,
                IsInFavorites = api.IsInFavorites,
                EventCategoryId = api.EventCategoryId,
                EventCategoryIdForSync = api.EventCategoryIdForSync
            };
        }

        #endregion

        #region AliasConvert

        /// <summary>
        /// Casting an int to an enum does not fail in C#, so any int code reaches the switch.
        /// Values with no case fall to the discard arm and give string.Empty, which callers can
        /// test for as "no alias". For example, the code of SleepListStatsTypeEnum.TotalSleep
        /// yields "ss_sleep_duration", and a code matching no member yields "".
        /// </summary>
        public static string SleepListStatsConvert(int statsType)
        {
            // Duration aliases come first, then the two time-of-day aliases, then the two counts.
            // The grouping has no effect on matching.
            return (SleepListStatsTypeEnum)statsType switch
            {
                SleepListStatsTypeEnum.TotalSleepAndWake => "ss_sleep_and_wake_duration",
                SleepListStatsTypeEnum.TotalSleep => "ss_sleep_duration",
                SleepListStatsTypeEnum.TotalDaySleep => "ss_day_sleep_duration",
                SleepListStatsTypeEnum.AverageDaySleep => "ss_average_day_sleep_duration",
                SleepListStatsTypeEnum.TotalNightSleep => "ss_night_sleep_duration",
                SleepListStatsTypeEnum.AverageNightSleep => "ss_average_night_sleep_duration",
                SleepListStatsTypeEnum.TotalWake => "ss_wake_duration",
                SleepListStatsTypeEnum.TotalDayWake => "ss_day_wake_duration",
                SleepListStatsTypeEnum.AverageDayWake => "ss_average_day_wake_duration",
                SleepListStatsTypeEnum.TotalNightWake => "ss_night_wake_duration",
                SleepListStatsTypeEnum.AverageNightWake => "ss_average_night_wake_duration",
                SleepListStatsTypeEnum.WakeAfterNight => "ss_wake_first_day_duration",
                SleepListStatsTypeEnum.WakeBeforeNight => "ss_wake_last_day_duration",

                SleepListStatsTypeEnum.AwakeningTime => "ss_day_start_time",
                SleepListStatsTypeEnum.NightSleepBegin => "ss_night_start_time",

                SleepListStatsTypeEnum.DaySleepCount => "ss_day_sleep_count",
                SleepListStatsTypeEnum.NightSleepCount => "ss_night_sleep_count",

                _ => string.Empty
            };
        }

        /// <summary>
        /// Covers every sleep-list type plus numbered per-sleep entries. For day sleeps these are
        /// durations and start times for sleeps 1 to 6. For night sleeps they are durations for
        /// sleeps 1 to 6. There are also five wake periods between consecutive day sleeps, from 1–2
        /// to 5–6. No numbered alias exists beyond the sixth sleep.
        /// </summary>
        public static string ShortReviewStatsConvert(int statsType)
        {
            // Each of the seventeen types shared with SleepListStatsConvert returns exactly the
            // same string there. An alias therefore stays the same whichever list it comes from,
            // and a shared string must be changed in both switches together.
            return (ShortReviewStatsTypeEnum)statsType switch
            {
                ShortReviewStatsTypeEnum.TotalSleepAndWake => "ss_sleep_and_wake_duration",
                ShortReviewStatsTypeEnum.TotalSleep => "ss_sleep_duration",
                ShortReviewStatsTypeEnum.TotalDaySleep => "ss_day_sleep_duration",
                ShortReviewStatsTypeEnum.AverageDaySleep => "ss_average_day_sleep_duration",
                ShortReviewStatsTypeEnum.DaySleep1Duration => "ss_day_sleep_1_duration",
                ShortReviewStatsTypeEnum.DaySleep2Duration => "ss_day_sleep_2_duration",
                ShortReviewStatsTypeEnum.DaySleep3Duration => "ss_day_sleep_3_duration",
                ShortReviewStatsTypeEnum.DaySleep4Duration => "ss_day_sleep_4_duration",
                ShortReviewStatsTypeEnum.DaySleep5Duration => "ss_day_sleep_5_duration",
                ShortReviewStatsTypeEnum.DaySleep6Duration => "ss_day_sleep_6_duration",
                ShortReviewStatsTypeEnum.DaySleep1Start => "ss_day_sleep_1_start_time",
                ShortReviewStatsTypeEnum.DaySleep2Start => "ss_day_sleep_2_start_time",
                ShortReviewStatsTypeEnum.DaySleep3Start => "ss_day_sleep_3_start_time",
                ShortReviewStatsTypeEnum.DaySleep4Start => "ss_day_sleep_4_start_time",
                ShortReviewStatsTypeEnum.DaySleep5Start => "ss_day_sleep_5_start_time",
                ShortReviewStatsTypeEnum.DaySleep6Start => "ss_day_sleep_6_start_time",
                ShortReviewStatsTypeEnum.TotalNightSleep => "ss_night_sleep_duration",
                ShortReviewStatsTypeEnum.AverageNightSleep => "ss_average_night_sleep_duration",
                ShortReviewStatsTypeEnum.NightSleep1Duration => "ss_night_sleep_1_duration",
                ShortReviewStatsTypeEnum.NightSleep2Duration => "ss_night_sleep_2_duration",
                ShortReviewStatsTypeEnum.NightSleep3Duration => "ss_night_sleep_3_duration",
                ShortReviewStatsTypeEnum.NightSleep4Duration => "ss_night_sleep_4_duration",
                ShortReviewStatsTypeEnum.NightSleep5Duration => "ss_night_sleep_5_duration",
                ShortReviewStatsTypeEnum.NightSleep6Duration => "ss_night_sleep_6_duration",
                ShortReviewStatsTypeEnum.TotalWake => "ss_wake_duration",
                ShortReviewStatsTypeEnum.TotalDayWake => "ss_day_wake_duration",
                ShortReviewStatsTypeEnum.AverageDayWake => "ss_average_day_wake_duration",
                ShortReviewStatsTypeEnum.TotalNightWake => "ss_night_wake_duration",
                ShortReviewStatsTypeEnum.AverageNightWake => "ss_average_night_wake_duration",
                ShortReviewStatsTypeEnum.WakeAfterNight => "ss_wake_first_day_duration",
                ShortReviewStatsTypeEnum.WakeBeforeNight => "ss_wake_last_day_duration",
                ShortReviewStatsTypeEnum.WakeBetween1And2Sleep => "ss_wake_between_1_2_day_duration",
                ShortReviewStatsTypeEnum.WakeBetween2And3Sleep => "ss_wake_between_2_3_day_duration",
                ShortReviewStatsTypeEnum.WakeBetween3And4Sleep => "ss_wake_between_3_4_day_duration",
                ShortReviewStatsTypeEnum.WakeBetween4And5Sleep => "ss_wake_between_4_5_day_duration",
                ShortReviewStatsTypeEnum.WakeBetween5And6Sleep => "ss_wake_between_5_6_day_duration",

                ShortReviewStatsTypeEnum.AwakeningTime => "ss_day_start_time",
                ShortReviewStatsTypeEnum.NightSleepBegin => "ss_night_start_time",
                ShortReviewStatsTypeEnum.DaySleepCount => "ss_day_sleep_count",
                ShortReviewStatsTypeEnum.NightSleepCount => "ss_night_sleep_count",

                _ => string.Empty
            };
        }

        /// <summary>
        /// Event statistics use their own es_ aliases: a count and a duration, each for the total,
        /// the day and the night. The int is cast to EventsStatsPeriodEnum, so it must be a value
        /// of that enum, not of the sleep enums. An unmatched value again gives string.Empty.
        /// </summary>
        public static string EventStatsConvert(int statsType)
        {
            return (EventsStatsPeriodEnum)statsType switch
            {
                EventsStatsPeriodEnum.TotalCount => "es_total_count",
                EventsStatsPeriodEnum.DayCount => "es_day_count",
                EventsStatsPeriodEnum.NightCount => "es_night_count",

                EventsStatsPeriodEnum.TotalDuration => "es_total_duration",
                EventsStatsPeriodEnum.DayDuration => "es_day_duration",
                EventsStatsPeriodEnum.NightDuration => "es_night_duration",

                _ => string.Empty
            };
        }

        #endregion
    }
}
