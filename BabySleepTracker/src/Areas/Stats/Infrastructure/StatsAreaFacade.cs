/*
 * Reduces a sequence of statistic values to one summary value: the median, mode, minimum, maximum
 * or average. Each method drops null entries and then picks the kind of value by what is present.
 * If any time value exists, only active time values are summarised and integer values are ignored.
 * Otherwise active integer values are used, and with neither kind a ZeroStatsValue comes back. The
 * methods are static and share no state, so they can be called in any order.
 */
using BabySleepTracker.Areas.Stats.Models;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.StatsValues;
using System;
using System.Linq;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Stats.Infrastructure
{
    public sealed class StatsAreaFacade : IStatsAreaFacade
    {
        /// <summary>
        /// The constructor sets up nothing, and every shown method is static, so the methods work
        /// without an instance.
        /// </summary>
        public StatsAreaFacade()
        {
        }


        public static IStatsValueBase GetMedianStatsValue(IEnumerable<IStatsValueBase> statistics)
        {
            IStatsValueBase? stat;

            // Nulls are removed before anything else so the kind checks and FirstOrDefault below
            // never see a null entry.
            var stats = statistics.Where(x => x != null).ToArray();

            // The calculation type comes from the first non-null element, whatever its kind or
            // active flag; on empty input FirstOrDefault yields null, so the fallback casts 0 to
            // the enum.
            var calcType = (StatsCalculationTypeEnum)(stats.FirstOrDefault()?.CalculationType ?? 0);
            

            // Time values take priority: in a mix of time and integer values, only the time values
            // are summarised.
            if (stats.Any(x => x is TimeStatsValue))
            {
                var durs = stats
                    .OfType<TimeStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                // When every time value is inactive, a zero duration tagged Sum is returned rather
                // than ZeroStatsValue, so the result still matches the input kind.
                if (durs.Length > 0)
                {                 
                    // Only active values reach the helper, and this branch guarantees there is at
                    // least one.
                    var med = MedianHelper.CalculateMedian(durs);
                    stat = new TimeStatsValue(med, NormStatusEnum.None, calcType);
                }
                else
                {
                    // Unlike the computed result, this fallback is tagged Sum, not with the
                    // inherited calculation type.
                    stat = new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else if (stats.Any(x => x is IntStatsValue))
            {
                var ints = stats
                    .OfType<IntStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();


                // Same empty-set rule as for durations: with no active integers the result is a
                // typed zero tagged Sum.
                if (ints.Length > 0)
                {
                    var med = MedianHelper.CalculateMedian(ints);
                    stat = new IntStatsValue(med, NormStatusEnum.None, calcType);
                }
                else
                {
                    stat = new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }                
            }
            else
            {
                stat = new ZeroStatsValue();
            }

            return stat;

        }

        public static IStatsValueBase GetModeStatsValue(IEnumerable<IStatsValueBase> statistics)
        {
            IStatsValueBase? stat;

            var stats = statistics.Where(x => x != null).ToArray(); ;

            if (stats.Any(x => x is TimeStatsValue))
            {
                var durs = stats
                    .OfType<TimeStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (durs.Length > 0)
                {
                    // GroupBy keeps groups in order of first occurrence and OrderByDescending is
                    // stable, so ties go to the value seen first; for 3, 5, 5, 3 both groups count
                    // 2 and the mode is 3.
                    var mostFrequent = durs
                        .GroupBy(x => x)
                        .OrderByDescending(g => g.Count())
                        .First()
                        .Key;

                    // Mode results are always tagged Sum; unlike median, minimum and maximum, no
                    // calculation type is inherited from the input.
                    stat = new TimeStatsValue(mostFrequent, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
                else
                {
                    stat = new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else if (stats.Any(x => x is IntStatsValue))
            {
                var ints = stats
                    .OfType<IntStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (ints.Length > 0)
                {
                    // Integer ties follow the same first-occurrence rule as durations.
                    var mostFrequent = ints
                        .GroupBy(x => x)
                        .OrderByDescending(g => g.Count())
                        .First()
                        .Key;

                    stat = new IntStatsValue(mostFrequent, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
                else
                {
                    stat = new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else
            {
                stat = new ZeroStatsValue();
            }

            return stat;

        }


        public static IStatsValueBase GetMinStatsValue(IEnumerable<IStatsValueBase> statistics)
        {
            IStatsValueBase? stat;

            var stats = statistics.Where(x => x != null).ToArray();

            var calcType = (StatsCalculationTypeEnum)(stats.FirstOrDefault()?.CalculationType ?? 0);

            if (stats.Any(x => x is TimeStatsValue))
            {
                var durs = stats
                    .OfType<TimeStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (durs.Length > 0)
                {
                    // Durations are truncated to whole minutes before comparison, so seconds are
                    // lost: 1:30:45 gives 90 minutes and the result is 1:30:00.
                    var minMin = durs
                        .Select(x => (int)x.TotalMinutes)
                        .Min();

                    stat = new TimeStatsValue(TimeSpan.FromMinutes(minMin), NormStatusEnum.None, calcType);                    
                }
                else
                {
                    stat = new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else if (stats.Any(x => x is IntStatsValue))
            {
                var ints = stats
                    .OfType<IntStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (ints.Length > 0)
                {                   
                    // Integers are compared directly, with no truncation.
                    var min = ints.Min();
                    stat = new IntStatsValue(min, NormStatusEnum.None, calcType);
                }
                else
                {
                    stat = new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else
            {
                stat = new ZeroStatsValue();
            }

            return stat;       
        }

        public static IStatsValueBase GetMaxStatsValue(IEnumerable<IStatsValueBase> statistics)
        {
            IStatsValueBase? stat;

            var stats = statistics.Where(x => x != null).ToArray();

            var calcType = (StatsCalculationTypeEnum)(stats.FirstOrDefault()?.CalculationType ?? 0);

            if (stats.Any(x => x is TimeStatsValue))
            {
                var durs = stats
                    .OfType<TimeStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (durs.Length > 0)
                {
                    // Same truncation as the minimum: 45 minutes 50 seconds becomes 45 minutes
                    // before the largest is chosen.
                    var maxMin = durs
                        .Select(x => (int)x.TotalMinutes)
                        .Max();

                    stat = new TimeStatsValue(TimeSpan.FromMinutes(maxMin), NormStatusEnum.None, calcType);
                }
                else
                {
                    stat = new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else if (stats.Any(x => x is IntStatsValue))
            {
                var ints = stats
                    .OfType<IntStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (ints.Length > 0)
                {                    
                    // The maximum keeps the calculation type of the first input, as the minimum
                    // does.
                    var max = ints.Max();
                    stat = new IntStatsValue(max, NormStatusEnum.None, calcType);
                }
                else
                {
                    stat = new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                }
            }
            else
            {
                stat = new ZeroStatsValue();
            }

            return stat;

        }

        /// <summary>
        /// Unlike the public methods, this one starts from ZeroStatsValue and only replaces it when
        /// active values exist, so inactive-only input yields ZeroStatsValue rather than a typed
        /// zero.
        /// </summary>
        private static IStatsValueBase? GetAverageStatsValue(IEnumerable<IStatsValueBase> statistics)
        {
            IStatsValueBase? stat = new ZeroStatsValue();

            var stats = statistics.Where(x => x != null).ToArray();

            if (stats.Any(x => x is TimeStatsValue))
            {
                var durs = stats
                    .OfType<TimeStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (durs.Length > 0)
                {
                    // The average is kept in fractional minutes, so seconds survive, unlike
                    // minimum and maximum: 10 and 15 minutes give 12.5, which becomes 00:12:30.
                    double avgMin = durs.Sum(x => x.TotalMinutes) / durs.Length;
                    
                    if (!double.IsNaN(avgMin))
                    { 
                        stat = new TimeStatsValue(TimeSpan.FromMinutes(avgMin), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
                    }
                }
            }
            else if (stats.Any(x => x is IntStatsValue))
            {
                var ints = stats
                    .OfType<IntStatsValue>()
                    .Where(x => x.IsActive == true)
                    .Select(x => x.Value)
                    .ToArray();

                if (ints.Length > 0)
                {
                    // Integer division truncates toward zero: 7 and 8 sum to 15, and 15 / 2 gives
                    // 7.
                    stat = new IntStatsValue(ints.Sum() / ints.Length, NormStatusEnum.None, StatsCalculationTypeEnum.Sum);                    
                }
            }

            // The result is tagged Sum whenever a value was computed.
            return stat;
        }

    }
}
