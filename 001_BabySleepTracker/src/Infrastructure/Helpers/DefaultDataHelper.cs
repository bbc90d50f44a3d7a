using System.Collections.Generic;
using BabySleepTracker.Data.Models.Ddo.Stats;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class DefaultDataHelper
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
                    Header = LocalizedResources.DreamPlace_Bed,
                    Order = 0
                },
                new SleepPlaceDto
                {
                    Header = LocalizedResources.DreamPlace_Pram,
                    Order = 1
                },
                new SleepPlaceDto
                {
                    Header = LocalizedResources.DreamPlace_Car,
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

        public static List<ShortReviewSettingsDto> CreateCommonShortReviewSettings()
        {
            var list = new List<ShortReviewSettingsDto>();
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.Period });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageSleepDayDuration });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageSleepDayCount });
            
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.PercentOfLowPlaceSleep });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageCountOfSleepBreaks});
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageAwakingDayDuration});
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageAwakingNightDuration});
            return list;
        }

        private static IEnumerable<ShortReviewSettingsDto> CreateAdditionalShortReviewSettings()
        {
            var list = new List<ShortReviewSettingsDto>();
            
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageSleepNightDuration });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.AverageSleepDayCountWithinBreak,
            });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageSleepDayDurationWithinBreak });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.QualitySleepDay });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.QualityAwakingDay });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.QualityAwakingNight });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.QualitySleepNight });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageQualityDay });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AllBreaksCount });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfEqualsSleepDayHighQuality,
            });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.AverageSleepNightToTotalDayRatio });

            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.PercentOfSleepDayInNormRange });
            list.Add(new ShortReviewSettingsDto { Type = StatsBlockKind.PercentOfSleepDayInMinNormRange });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepDayInMaxNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepDayWithinMinNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepDayWithinMaxNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepNightInNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepNightInMinNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepNightInMaxNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepNightWithinMinNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfSleepNightWithinMaxNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfTotalSleepInTotalDayInNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfTotalSleepInTotalDayInMinNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfTotalSleepInTotalDayInMaxNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfTotalSleepInTotalDayWithinMinNormRange,
            });
            list.Add(new ShortReviewSettingsDto
            {
                Type = StatsBlockKind.PercentOfTotalSleepInTotalDayWithinMaxNormRange,
            });

            return list;
        }

        public static IEnumerable<ShortReviewSettingsDto> CreateDefaultShortReviewSettings()
        {
            var result = new List<ShortReviewSettingsDto>();
            result.AddRange(CreateCommonShortReviewSettings());
            if (!AppFeatureHelper.IsRuStore)
            {
                result.AddRange(CreateAdditionalShortReviewSettings());
            }

            for (var i = 0; i < result.Count; i++)
            {
                result[i].Order = i;
            }
            
            return result;
        }

        public static IEnumerable<SleepListSettingsDto> CreateCommonSleepListSettings()
        {
            var result = new List<SleepListSettingsDto>(30);
            
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.Period,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodChart,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodTotalSleepDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepDayDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepDayCount,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepDayInNormRange,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodPercentOfTotalNormSleepDuration,
            });
            
            return result;
        }
        
        public static IEnumerable<SleepListSettingsDto> CreateAdditionalSleepListSettings()
        {
            var result = new List<SleepListSettingsDto>();
            
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepDayWithinBreakDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepDayWithinBreakCount,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodBreakCount,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodDayBreakDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepNightAfterDayBreakDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepNightBeforeDayBreakDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodAwakingNightAfterDayBreakDuration,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodDayBreakInNormRange,
            });
            result.Add(new SleepListSettingsDto
            {
                Type = SleepListItemKind.PeriodSleepNightDuration,
            });
            
            return result;
        }
        
        public static IEnumerable<SleepListSettingsDto> CreateDefaultSleepListSettings()
        {
            var result = new List<SleepListSettingsDto>();
            result.AddRange(CreateCommonSleepListSettings());
            if (!AppFeatureHelper.IsRuStore)
            {
                result.AddRange(CreateAdditionalSleepListSettings());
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
                    Text = LocalizedResources.Common_Feeding,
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
