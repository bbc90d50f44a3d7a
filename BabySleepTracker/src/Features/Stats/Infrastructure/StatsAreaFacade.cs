/*
 * Reduces a collection of stats values to a single median, mode, minimum, maximum or average
 * value. Each method first drops null entries. If any entry is a TimeStatsValue it works on time
 * values only; otherwise, if any entry is an IntStatsValue, it works on int values only; otherwise
 * it returns a ZeroStatsValue. Only entries whose IsActive is true feed the calculation, and every
 * result carries NormStatusEnum.None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;

namespace BabySleepTracker.Features.Stats.Infrastructure
{
    /// <summary>
    /// Holds no state, so the static methods can be called in any order and share nothing between
    /// calls.
    /// </summary>
    public sealed class StatsAreaFacade : IStatsAreaFacade
    {
        public StatsAreaFacade()
        {
        }

        /// <summary>
        /// The median itself comes from MedianHelper.CalculateMedian.
        /// </summary>
        public static IStatsValue GetMedianStatsValue(IEnumerable<IStatsValue> statistics)
        {
            IStatsValue[] enumerable = statistics.Where(x => x != null).ToArray();
            // The type is taken from the first non-null entry even when that entry is inactive or
            // of another subtype, and falls back to the enum default when every entry is null.
            StatsCalculationTypeEnum calculationType = enumerable.FirstOrDefault()?.CalculationType ?? default;
            if (enumerable.Any(x => x is TimeStatsValue))
            {
                TimeSpan[] durations = enumerable.OfType<TimeStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                // When no time entry is active, the result is a zero duration typed as Duration
                // rather than with the calculation type read above.
                return durations.Length > 0
                    ? new TimeStatsValue(MedianHelper.CalculateMedian(durations), NormStatusEnum.None, calculationType)
                    : new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            if (enumerable.Any(x => x is IntStatsValue))
            {
                int[] vals = enumerable.OfType<IntStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                return vals.Length > 0
                    ? new IntStatsValue(MedianHelper.CalculateMedian(vals), NormStatusEnum.None, calculationType)
                    : new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            return new ZeroStatsValue();
        }

        /// <summary>
        /// Ties go to the value that appears first in the input, because GroupBy keeps first-seen
        /// order and OrderByDescending is a stable sort; for example 5, 7, 7, 5 yields 5. The
        /// result is always typed as Duration.
        /// </summary>
        public static IStatsValue GetModeStatsValue(IEnumerable<IStatsValue> statistics)
        {
            IStatsValue[] enumerable = statistics.Where(x => x != null).ToArray();

            if (enumerable.Any(x => x is TimeStatsValue))
            {
                TimeSpan[] durations = enumerable.OfType<TimeStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                return durations.Length > 0
                    ? new TimeStatsValue(durations.GroupBy(x => x).OrderByDescending(g => g.Count()).First().Key, NormStatusEnum.None, StatsCalculationTypeEnum.Duration)
                    : new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            if (enumerable.Any(x => x is IntStatsValue))
            {
                int[] vals = enumerable.OfType<IntStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                return vals.Length > 0
                    ? new IntStatsValue(vals.GroupBy(x => x).OrderByDescending(g => g.Count()).First().Key, NormStatusEnum.None, StatsCalculationTypeEnum.Duration)
                    : new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            return new ZeroStatsValue();
        }

        /// <summary>
        /// The time branch works in whole minutes, so any seconds are dropped from the result.
        /// </summary>
        public static IStatsValue GetMinStatsValue(IEnumerable<IStatsValue> statistics)
        {
            IStatsValue[] enumerable = statistics.Where(x => x != null).ToArray();
            StatsCalculationTypeEnum calculationType = enumerable.FirstOrDefault()?.CalculationType ?? default;
            if (enumerable.Any(x => x is TimeStatsValue))
            {
                TimeSpan[] vals = enumerable.OfType<TimeStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                // The (int) cast truncates toward zero, so durations of 90.7 and 120 minutes give
                // a minimum of 90 minutes.
                return vals.Length > 0 ? new TimeStatsValue(TimeSpan.FromMinutes(vals.Select(x => (int)x.TotalMinutes).Min()), NormStatusEnum.None, calculationType) : new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            if (enumerable.Any(x => x is IntStatsValue))
            {
                int[] vals = enumerable.OfType<IntStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                return vals.Length > 0
                    ? new IntStatsValue(vals.Min(), NormStatusEnum.None, calculationType)
                    : new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            return new ZeroStatsValue();
        }

        public static IStatsValue GetMaxStatsValue(IEnumerable<IStatsValue> statistics)
        {
            IStatsValue[] enumerable = statistics.Where(x => x != null).ToArray();
            StatsCalculationTypeEnum calculationType = enumerable.FirstOrDefault()?.CalculationType ?? default;
            if (enumerable.Any(x => x is TimeStatsValue))
            {
                TimeSpan[] vals = enumerable.OfType<TimeStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                // The same truncation applies to the maximum: 45 and 59.9 minutes give 59 minutes.
                return vals.Length > 0 ? new TimeStatsValue(TimeSpan.FromMinutes(vals.Select(x => (int)x.TotalMinutes).Max()), NormStatusEnum.None, calculationType) : new TimeStatsValue(TimeSpan.Zero, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            if (enumerable.Any(x => x is IntStatsValue))
            {
                int[] vals = enumerable.OfType<IntStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                return vals.Length > 0
                    ? new IntStatsValue(vals.Max(), NormStatusEnum.None, calculationType)
                    : new IntStatsValue(0, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            }

            return new ZeroStatsValue();
        }

        /// <summary>
        /// Unlike the public methods, the result always carries the Duration calculation type, and
        /// it stays a ZeroStatsValue when no matching entry is active.
        /// </summary>
        private static IStatsValue GetAverageStatsValue(IEnumerable<IStatsValue> statistics)
        {
            IStatsValue statsValue = new ZeroStatsValue();

            IStatsValue[] enumerable = statistics.Where(x => x != null).ToArray();
            if (enumerable.Any(x => x is TimeStatsValue))
            {
                TimeSpan[] durations = enumerable.OfType<TimeStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                if (durations.Length > 0)
                {
                    // Averages in fractional minutes, so 30 and 45 minutes give 37.5 minutes, kept
                    // with its seconds.
                    double averageDurationInMinutes = durations.Sum(x => x.TotalMinutes) / durations.Length;
                    // The division only runs when at least one entry is active, and this check
                    // keeps a NaN average from being passed to TimeSpan.FromMinutes.
                    if (!double.IsNaN(averageDurationInMinutes))
                    {
                        statsValue = new TimeStatsValue(TimeSpan.FromMinutes(averageDurationInMinutes), NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
                    }
                }
            }
            else if (enumerable.Any(x => x is IntStatsValue))
            {
                int[] vals = enumerable.OfType<IntStatsValue>().Where(x => x.IsActive).Select(x => x.Value).ToArray();
                if (vals.Length > 0)
                {
                    // Integer division truncates the average, so 3 and 4 give 3.
                    statsValue = new IntStatsValue(vals.Sum() / vals.Length, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
                }
            }

            return statsValue;
        }
    }
}
