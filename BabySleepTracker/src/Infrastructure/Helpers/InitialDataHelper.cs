using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class InitialDataHelper
    {
        public static IEnumerable<SleepTagDto> CreateDefaultTags() =>
            new[]
            {
                new SleepTagDto
                {
                    Text = LocalizedResources.Tags_Default_1,
                    Order = 0,
                    ColorLight = "#21863B",
                    ColorDark = "#93F0A9"
                },
                new SleepTagDto
                {
                    Text = LocalizedResources.Tags_Default_3,
                    Order = 1,
                    ColorLight = "#CC2234",
                    ColorDark = "#FF808E"
                }
            };

        public static IEnumerable<SleepPlaceDto> CreateDefaultSleepPlaces() =>
            new[]
            {
                new SleepPlaceDto
                {
                    Text = LocalizedResources.DreamPlace_Bed,
                    Order = 0
                },
                new SleepPlaceDto
                {
                    Text = LocalizedResources.DreamPlace_Pram,
                    Order = 1
                },
                new SleepPlaceDto
                {
                    Text = LocalizedResources.DreamPlace_Car,
                    Order = 2
                }
            };

        public static IEnumerable<SleepNormDto> GetDefaultSleepNorms() =>
            new[]
            {
                new SleepNormDto
                {
                    MonthMin = 0,
                    MonthMax = 1,
                    DaySleepCountMin = 4,
                    DaySleepCountMax = 8,
                    DaySleepDurationMinMinutes = 8.0 * 60,
                    DaySleepDurationMaxMinutes = 10.0 * 60,
                    NightSleepDurationMinMinutes = 8 * 60,
                    NightSleepDurationMaxMinutes = 10 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 2,
                    MonthMax = 2,
                    DaySleepCountMin = 4,
                    DaySleepCountMax = 5,
                    DaySleepDurationMinMinutes = 5.0 * 60,
                    DaySleepDurationMaxMinutes = 7.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 3,
                    MonthMax = 3,
                    DaySleepCountMin = 4,
                    DaySleepCountMax = 4,
                    DaySleepDurationMinMinutes = 4.0 * 60,
                    DaySleepDurationMaxMinutes = 6.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 4,
                    MonthMax = 4,
                    DaySleepCountMin = 3,
                    DaySleepCountMax = 6,
                    DaySleepDurationMinMinutes = 4.0 * 60,
                    DaySleepDurationMaxMinutes = 5.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 5,
                    MonthMax = 6,
                    DaySleepCountMin = 3,
                    DaySleepCountMax = 3,
                    DaySleepDurationMinMinutes = 3.0 * 60,
                    DaySleepDurationMaxMinutes = 4.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 7,
                    MonthMax = 12,
                    DaySleepCountMin = 2,
                    DaySleepCountMax = 3,
                    DaySleepDurationMinMinutes = 2.0 * 60,
                    DaySleepDurationMaxMinutes = 3.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 13,
                    MonthMax = 18,
                    DaySleepCountMin = 1,
                    DaySleepCountMax = 2,
                    DaySleepDurationMinMinutes = 1.5 * 60,
                    DaySleepDurationMaxMinutes = 2.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                },
                new SleepNormDto
                {
                    MonthMin = 19,
                    MonthMax = 36,
                    DaySleepCountMin = 0,
                    DaySleepCountMax = 1,
                    DaySleepDurationMinMinutes = 1.0 * 60,
                    DaySleepDurationMaxMinutes = 2.0 * 60,
                    NightSleepDurationMinMinutes = 10 * 60,
                    NightSleepDurationMaxMinutes = 12 * 60
                }
            };

        /// <summary>
        /// Stat keys offered in every build, in the order the sync service numbers them.
        /// </summary>
        private static readonly string[] CommonStats =
        {
            "ss_sleep_and_wake_duration", "ss_sleep_duration", "ss_day_sleep_duration",
            "ss_average_day_sleep_duration", "ss_night_sleep_duration", "ss_average_night_sleep_duration",
            "ss_wake_duration", "ss_day_wake_duration", "ss_average_day_wake_duration",
            "ss_night_wake_duration", "ss_average_night_wake_duration", "ss_wake_first_day_duration",
            "ss_wake_last_day_duration", "ss_day_start_time", "ss_night_start_time",
            "ss_day_sleep_count", "ss_night_sleep_count"
        };

        /// <summary>
        /// Stat keys offered outside the RuStore build: the wakes between sleeps and each sleep by
        /// its number.
        /// </summary>
        private static readonly string[] AdditionalStats =
            new[] { "day", "night" }.SelectMany(x => Enumerable.Range(1, 5).Select(i => $"ss_wake_between_{i}_{i + 1}_{x}_duration"))
                .Concat(new[] { "day", "night" }.SelectMany(x => Enumerable.Range(1, 6).Select(i => $"ss_{x}_sleep_{i}_duration")))
                .Concat(new[] { "day", "night" }.SelectMany(x => Enumerable.Range(1, 6).Select(i => $"ss_{x}_sleep_{i}_start_time")))
                .ToArray();

        public static List<ShortReviewStatsDto> CreateCommonShortReviewSettings() =>
            CommonStats.Select(x => new ShortReviewStatsDto { Type = x }).ToList();

        public static IEnumerable<ShortReviewStatsDto> CreateDefaultShortReviewSettings()
        {
            var result = CreateCommonShortReviewSettings();
            if (!AppFeatures.IsRuStore)
            {
                result.AddRange(AdditionalStats.Select(x => new ShortReviewStatsDto { Type = x }));
            }

            for (var i = 0; i < result.Count; i++)
            {
                result[i].Order = i;
            }
            
            return result;
        }

        public static IEnumerable<SleepStatsDto> CreateCommonSleepListSettings() =>
            CommonStats.Select(x => new SleepStatsDto { Type = x }).ToList();

        public static IEnumerable<SleepStatsDto> CreateDefaultSleepListSettings()
        {
            var result = CreateCommonSleepListSettings().ToList();
            if (!AppFeatures.IsRuStore)
            {
                result.AddRange(AdditionalStats.Select(x => new SleepStatsDto { Type = x }));
            }

            for (var i = 0; i < result.Count; i++)
            {
                result[i].Order = i;
            }
            
            return result;
        }

        public static IReadOnlyList<EventCategoryDto> CreateDefaultEventCategories() =>
            new[]
            {
                new EventCategoryDto
                {
                    Text = LocalizedResources.Feeding,
                    ColorLight = "#41a865",
                    ColorDark = "#3c9e60"
                },
                new EventCategoryDto
                {
                    Text = LocalizedResources.SleepBreak,
                    ColorLight = "#e94a5f",
                    ColorDark = "#df455c"
                },
                new EventCategoryDto
                {
                    Text = LocalizedResources.Event_Another,
                    ColorLight = "#ab7cf7",
                    ColorDark = "#a376e9"
                }
            };
    }
}
