/*
 * Builds the statistics items for one day's list of sleeps and wakes. The batch overload runs the
 * single-type overload for each requested type in order and drops null results. The single
 * overload keeps the items dated on the given day, asks NewStatsCalculator for a duration, count,
 * average or time point, and wraps that value in a stats object. For sleep totals, wake totals and
 * sleep counts, the Prepare helpers choose a norm-aware type that also carries the norm and age in
 * months whenever a norm is supplied. Otherwise they choose the plain type.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.SleepStats;
using BabySleepTracker.Models.Stats.SleepStats.Wake;
using System;
using BabySleepTracker.Data.Models.Dto;

namespace BabySleepTracker.Infrastructure.Factories
{
    public static class SleepListStatsFactory
    {
        /// <summary>
        /// Results follow the order of statTypes, and a duplicate type yields a duplicate entry. An
        /// empty array gives an empty list. The date filter runs again for each type.
        /// </summary>
        public static IReadOnlyList<IStats> CalculateSleepListStats(
            DateTime date, 
            IReadOnlyCollection<ISleepOrWakeDto> sleepsAndWakes,
            SleepNormDto norm,
            int ageInMonth, 
            params SleepListStatsTypeEnum[] statTypes)
        {
            var result = new List<IStats>(statTypes.Length);

            foreach (var statType in statTypes)
            {
                // Types the switch has no branch for come back as null and are skipped, so the
                // list can be shorter than statTypes.
                var newStat = CalculateSleepListStats(date, sleepsAndWakes, norm, ageInMonth, statType);
                if (newStat != null)
                {
                    result.Add(newStat);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one stats object for statType, or null when the switch has no branch for it.
        /// </summary>
        public static IStats CalculateSleepListStats(DateTime date,
            IReadOnlyCollection<ISleepOrWakeDto> sleepsAndWakes,
            SleepNormDto norm,
            int ageInMonth,
            SleepListStatsTypeEnum statType)
        {
            // Time of day is ignored on both sides, so an item at 23:50 and one at 00:10 the next
            // morning fall on different days. The filtered array is built once and shared by the
            // chosen branch.
            var relatedItems = sleepsAndWakes
                .Where(x => x.PresentationDate.Date == date.Date)
                .ToArray();

            // Each branch pairs a query type (sleep, wake or both) with a time of day (day, night
            // or both). Only the totals and counts go through the norm-aware Prepare helpers. The
            // averages, wake before and after night, awakening time and night start ignore norm
            // and ageInMonth. WakeAfterNight reads GetWakeBetweenDaySleeps with a second argument
            // of 0 over a copy of the items.
            return statType switch
            {
                SleepListStatsTypeEnum.TotalSleep =>
                    PrepareSleepStats(NewStatsCalculator.GetDuration(
                        relatedItems,
                        StatsQueryTypeEnum.Sleep,
                        StatsQueryTimeOfDayEnum.Both), norm, ageInMonth),
                SleepListStatsTypeEnum.Night =>
                    PrepareNightSleepStats(NewStatsCalculator.GetDuration(
                        relatedItems,
                        StatsQueryTypeEnum.Sleep,
                        StatsQueryTimeOfDayEnum.Night), norm, ageInMonth),
                SleepListStatsTypeEnum.Day =>
                    PrepareDaySleepStats(NewStatsCalculator.GetDuration(
                        relatedItems,
                        StatsQueryTypeEnum.Sleep,
                        StatsQueryTimeOfDayEnum.Day), norm, ageInMonth),
                 SleepListStatsTypeEnum.TotalWake =>
                     PrepareTotalWakeStats(NewStatsCalculator.GetDuration(
                         relatedItems,
                         StatsQueryTypeEnum.Wake,
                         StatsQueryTimeOfDayEnum.Both), norm, ageInMonth),
                 SleepListStatsTypeEnum.NightWake =>
                     PrepareNightWakeStats(NewStatsCalculator.GetDuration(
                         relatedItems,
                         StatsQueryTypeEnum.Wake,
                         StatsQueryTimeOfDayEnum.Night), norm, ageInMonth),
                SleepListStatsTypeEnum.DayWake =>
                    PrepareDayWakeStats(NewStatsCalculator.GetDuration(
                        relatedItems,
                        StatsQueryTypeEnum.Wake,
                        StatsQueryTimeOfDayEnum.Day), norm, ageInMonth),
                SleepListStatsTypeEnum.CountDaySleep =>
                    PrepareDayCountStats(NewStatsCalculator.GetCount(relatedItems,
                        StatsQueryTypeEnum.Sleep,
                        StatsQueryTimeOfDayEnum.Day), norm, ageInMonth),
                SleepListStatsTypeEnum.CountNightSleep =>
                    PrepareNightCountStats(NewStatsCalculator.GetCount(relatedItems,
                        StatsQueryTypeEnum.Sleep,
                        StatsQueryTimeOfDayEnum.Night), norm, ageInMonth),
                SleepListStatsTypeEnum.TotalSleepAndWake =>
                    new TotalSleepAndWakeStats(NewStatsCalculator.GetDuration(relatedItems,
                        StatsQueryTypeEnum.Both,
                        StatsQueryTimeOfDayEnum.Both)),
                SleepListStatsTypeEnum.NightAverage =>
                new AverageNightStats(NewStatsCalculator.GetAverageDuration(relatedItems,
                    StatsQueryTypeEnum.Sleep,
                    StatsQueryTimeOfDayEnum.Night)),
                SleepListStatsTypeEnum.DayAverage =>
                new AverageDayStats(NewStatsCalculator.GetAverageDuration(relatedItems,
                    StatsQueryTypeEnum.Sleep,
                    StatsQueryTimeOfDayEnum.Day)),
                SleepListStatsTypeEnum.NightWakeAverage =>
                new AverageNightWakeDurationStats(NewStatsCalculator.GetAverageDuration(relatedItems,
                    StatsQueryTypeEnum.Wake,
                    StatsQueryTimeOfDayEnum.Night)),
                SleepListStatsTypeEnum.DayWakeAverage =>
                new AverageDayWakeDurationStats(NewStatsCalculator.GetAverageDuration(
                    relatedItems,
                    StatsQueryTypeEnum.Wake,
                    StatsQueryTimeOfDayEnum.Day)),
                SleepListStatsTypeEnum.WakeBeforeNight =>
                new WakeBeforeNightDurationStats(
                    NewStatsCalculator.GetWakeBeforeNight(relatedItems)),
                SleepListStatsTypeEnum.WakeAfterNight =>
                new WakeAfterNightDurationStats(NewStatsCalculator.GetWakeBetweenDaySleeps(
                    relatedItems.ToArray(),
                    0)),
                SleepListStatsTypeEnum.AwakeningTime => new AwakeningTimeStats(NewStatsCalculator.GetAwakeningTime(relatedItems)),
                SleepListStatsTypeEnum.NightSleepBegin => new NightBeginStats(NewStatsCalculator.GetNightSleepBeginTime(relatedItems)),
                _ => null
            };
        }

        #region Sleep

        /// <summary>
        /// A null norm gives the plain type holding only the duration; otherwise the norm and age
        /// in months are passed in with it.
        /// </summary>
        private static IStats PrepareSleepStats(TimeSpan duration, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new TotalSleepWithNormStats(duration, norm, ageInMonth)
                    : new TotalSleepStats(duration);

        /// <summary>
        /// Uses the same null-norm rule for night sleep duration.
        /// </summary>
        private static IStats PrepareNightSleepStats(TimeSpan duration, SleepNormDto norm, int ageInMonth) =>
            norm != null
                ? new NightSleepWithNormStats(duration, norm, ageInMonth)
                : new NightSleepStats(duration);

        /// <summary>
        /// Uses the same null-norm rule for day sleep duration.
        /// </summary>
        private static IStats PrepareDaySleepStats(TimeSpan duration, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new DaySleepWithNormStats(duration, norm, ageInMonth)
                    : new DaySleepStats(duration);

        /// <summary>
        /// Counts follow the same null-norm rule as durations, carrying an int number of sleeps
        /// instead of a TimeSpan.
        /// </summary>
        private static IStats PrepareDayCountStats(int count, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new DaySleepCountWithNormStats(count, norm, ageInMonth)
                    : new DaySleepCountStats(count);

        /// <summary>
        /// Uses the same null-norm rule for the night sleep count.
        /// </summary>
        private static IStats PrepareNightCountStats(int count, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new NightSleepCountWithNormStats(count, norm, ageInMonth)
                    : new NightSleepCountStats(count);

        #endregion


        #region Wake

        /// <summary>
        /// Wake durations follow the same rule: the norm-aware type only when a norm exists.
        /// </summary>
        private static IStats PrepareTotalWakeStats(TimeSpan duration, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new TotalWakeDurationWithNormStats(duration, norm, ageInMonth)
                    : new TotalWakeDurationStats(duration);

        /// <summary>
        /// Uses the same null-norm rule for night wake duration.
        /// </summary>
        private static IStats PrepareNightWakeStats(TimeSpan duration, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new NightWakeWithNormStats(duration, norm, ageInMonth)
                    : new NightWakeStats(duration);

        /// <summary>
        /// Uses the same null-norm rule for day wake duration.
        /// </summary>
        private static IStats PrepareDayWakeStats(TimeSpan duration, SleepNormDto norm, int ageInMonth) =>
            norm != null
                    ? new DayWakeDurationWithNormStats(duration, norm, ageInMonth)
                    : new DayWakeDurationStats(duration);

        #endregion
    }
}
