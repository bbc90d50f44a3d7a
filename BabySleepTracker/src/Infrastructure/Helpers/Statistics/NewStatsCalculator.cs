/*
 * Computes one day's sleep statistics from an ordered list of sleep and wake entries: totals,
 * averages, counts and times of day. Most methods filter through GetSleepsOrWakesQuery, which
 * narrows by entry class and day/night flag. That query keeps only entries with both start and end
 * set and a positive duration. GetWakeBeforeNight, GetWakeBetweenDaySleeps and
 * GetNightSleepBeginTime also rely on list order. They look at the entry next to a wake to find
 * where day turns into night. Missing or empty results give TimeSpan.Zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Infrastructure.Helpers.Statistics
{
    public static class NewStatsCalculator
    {
        public static TimeSpan GetDuration(IEnumerable<ISleepOrWakeDto> input)
        {
            return GetDuration(input, StatsQueryTypeEnum.Both, StatsQueryTimeOfDayEnum.Both);
        }

        public static TimeSpan GetDuration(IEnumerable<ISleepOrWakeDto> input, StatsQueryTypeEnum queryType,
            StatsQueryTimeOfDayEnum timeOfDay)
        {
            var retval = TimeSpan.Zero;

            var validItems = GetSleepsOrWakesQuery(input, queryType, timeOfDay);
            // Durations are summed; for example, sleeps of 1:30 and 0:45 give 2:15.
            foreach (var sleepDto in validItems.Where(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue))
            {
                if (sleepDto.Duration.IsGreatOrEqualsThanZero())
                {
                    retval += sleepDto.Duration;
                }
            }

            return retval;
        }

        public static TimeSpan GetAverageDuration(IEnumerable<ISleepOrWakeDto> input,
            StatsQueryTypeEnum queryType, StatsQueryTimeOfDayEnum timeOfDay)
        {
            var retval = TimeSpan.Zero;

            var validItems = GetSleepsOrWakesQuery(input, queryType, timeOfDay)
                .ToArray();

            // This check keeps Average from running on an empty sequence, which would throw.
            if (validItems.Any(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue))
            {
                // The mean is taken over ticks and rounded to a whole tick; for example, 1:00 and
                // 2:00 average to 1:30.
                var avgValue = Convert.ToInt64(validItems.Where(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue)
                    .Average(x => x.Duration.Ticks));
                if (avgValue > 0)
                {
                    retval = new TimeSpan(avgValue);
                }
            }

            return retval;
        }

        public static int GetCount(IEnumerable<ISleepOrWakeDto> input, StatsQueryTypeEnum queryType,
            StatsQueryTimeOfDayEnum timeOfDay)
        {
            return GetSleepsOrWakesQuery(input, queryType, timeOfDay)
                .Count(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue);
        }

        /// <summary>
        /// Works on the raw list, without the query filter, so unfinished entries are not excluded
        /// here.
        /// </summary>
        public static TimeSpan GetWakeBeforeNight(IReadOnlyList<ISleepOrWakeDto> input)
        {
            var retval = TimeSpan.Zero;
            // Takes the last day wake in the list; it counts only when the entry right after it is
            // a night entry.
            var lastDayWake = input.OfType<WakePresentationDto>().LastOrDefault(x => x.IsNight == false);
            if (lastDayWake != null)
            {
                var index = input.IndexOf(lastDayWake);
                if (index > -1 && index < input.Count)
                {
                    // ElementAtOrDefault returns null past the end, so a day wake that is last in
                    // the list gives zero.
                    var nextItem = input.ElementAtOrDefault( index+1 );
                    if(nextItem != null && nextItem.IsNight)
                    {
                        // The duration is measured from start to end, and a negative result leaves
                        // zero.
                        var duration = TimeSpanHelper.GetDuration(lastDayWake.Start, lastDayWake.End);
                        if (duration.IsGreatOrEqualsThanZero())
                        {
                            retval = duration;
                        }    
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns the start time of the first valid day wake, which relies on the list being in
        /// time order.
        /// </summary>
        public static TimeSpan GetAwakeningTime(IEnumerable<ISleepOrWakeDto> input)
        {
            var firstItem = GetSleepsOrWakesQuery(input, StatsQueryTypeEnum.Wake, StatsQueryTimeOfDayEnum.Day)
            .FirstOrDefault(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue);
            if (firstItem == null)
            {
                return TimeSpan.Zero;
            }

            return firstItem.Start.TimeOfDay;
        }

        public static TimeSpan GetNightSleepBeginTime(IReadOnlyCollection<ISleepOrWakeDto> input)
        {
            var retval = TimeSpan.Zero;
            var lastDayAwake = GetSleepsOrWakesQuery(input, StatsQueryTypeEnum.Wake, StatsQueryTimeOfDayEnum.Day)
                .LastOrDefault(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue);

            // The main path treats the end of the last valid day wake as bedtime, but only if that
            // wake is ended.
            if (lastDayAwake != null && lastDayAwake.IsEnded)
            {
                var index = input.IndexOf(lastDayAwake);
                // Requiring index below Count - 1 makes sure an entry follows the wake.
                if (index > -1 && index < input.Count - 1)
                {
                    var nextItem = input.ElementAtOrDefault(index + 1);
                    if (nextItem != null && nextItem.IsNight)
                    {
                        retval = lastDayAwake.End.TimeOfDay;
                        // A wake that ends on the day after its presentation date gets a day
                        // added; for example, an end at 00:30 becomes 1.00:30:00, which sorts
                        // after evening times.
                        if (lastDayAwake.End.Date != lastDayAwake.PresentationDate.Date)
                        {
                            retval = retval.Add(TimeSpan.FromDays(1));
                        }
                    }
                }
            }
            else
            {
                // The fallback, used when no ended day wake exists, scans only sleeps. It runs
                // only if at least one day sleep exists.
                var query = GetSleepsOrWakesQuery(input, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Both);
                var sleeps = query.ToArray();
                if (sleeps.Any(x =>x.IsNight == false))
                {
                    // The loop does not stop at a match, so the last qualifying night sleep wins;
                    // for example, sleeps [day 13:00, night 20:00] give 20:00.
                    for (var i = 0; i < sleeps.Length; i++)
                    {
                        var dto = sleeps[i];
                        if (dto.IsNight)
                        {
                            if (i == 0)
                            {
                                var nextDto = sleeps.ElementAtOrDefault(i + 1);
                                // ReSharper disable once ConvertIfStatementToSwitchStatement
                                if (nextDto != null && nextDto.IsNight == false)
                                {
                                }
                                else if (dto.Start.TimeOfDay > TimeSpan.FromHours(12))
                                {
                                    retval = dto.Start.TimeOfDay;
                                }
                            }
                            else if (i > 0)
                            {
                                // A later night sleep counts when the sleep before it is a day
                                // sleep, marking the switch from day to night.
                                if (sleeps[i - 1].IsNight == false)
                                {
                                    retval = dto.Start.TimeOfDay;
                                }
                            }
                            else if (dto.Start.TimeOfDay > TimeSpan.FromHours(12))
                            {
                                retval = dto.Start.TimeOfDay;
                            }
                        }
                    }
                }
            }            
            return retval;
        }

        /// <summary>
        /// Counts day wakes in list order from zero and returns the duration of the one at
        /// wakeIndex. Wakes after the first count only when a day entry follows them; for example,
        /// in [day wake A, day sleep, day wake B, night sleep], index 0 gives A and index 1 gives
        /// zero.
        /// </summary>
        public static TimeSpan GetWakeBetweenDaySleeps(IReadOnlyList<ISleepOrWakeDto> input, int wakeIndex)
        {
            var retval = TimeSpan.Zero;
            var index = -1;
            for (var i = 0; i < input.Count; i++)
            {
                var dto = input[i];
                var wakeDto = dto as IWakeDto;
                if (wakeDto != null && dto.IsNight == false)
                {
                    index++;
                    if (index == wakeIndex)
                    {
                        if (wakeIndex > 0)
                        {
                            var nextDto = input.ElementAtOrDefault(i + 1);
                            if (nextDto != null && nextDto.IsNight == false)
                            {
                                retval = wakeDto.Duration;
                            }
                        }
                        else
                        {
                            retval = wakeDto.Duration;
                        }
                    }
                }
            }

            return retval;
        }

        public static TimeSpan GetDaySleepByIndexDuration(IEnumerable<ISleepOrWakeDto> input, int index)
        {
            // The index is zero-based among valid day sleeps, and an index out of range gives null
            // and so zero.
            var item = GetSleepsOrWakesQuery(input, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Day)
                .ElementAtOrDefault(index);
            return item?.Duration ?? TimeSpan.Zero;
        }

        public static TimeSpan GetDaySleepByIndexStart(IEnumerable<ISleepOrWakeDto> input, int index)
        {
            var item = GetSleepsOrWakesQuery(input, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Day)
                .ElementAtOrDefault(index);
            if (item == null)
            {
                return TimeSpan.Zero;
            }

            return item.Start.TimeOfDay;
        }

        public static TimeSpan GetNightSleepByIndexDuration(IEnumerable<ISleepOrWakeDto> input, int index)
        {
            // The index is zero-based among valid night sleeps; out of range gives zero.
            var item = GetSleepsOrWakesQuery(input, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Night)
                .ElementAtOrDefault(index);
            return item?.Duration ?? TimeSpan.Zero;
        }

        /// <summary>
        /// Both leaves that dimension unfiltered. The query stays lazy until enumerated, so callers
        /// that read it twice run it twice.
        /// </summary>
        public static IEnumerable<ISleepOrWakeDto> GetSleepsOrWakesQuery(
                    IEnumerable<ISleepOrWakeDto> items,
                    StatsQueryTypeEnum queryType = StatsQueryTypeEnum.Both,
                    StatsQueryTimeOfDayEnum timeOfDay = StatsQueryTimeOfDayEnum.Both)
        {
            var retval = items;
            switch (queryType)
            {
                case StatsQueryTypeEnum.Sleep:
                    retval = retval.OfType<SleepPresentationDto>();
                    break;
                case StatsQueryTypeEnum.Wake:
                    retval = retval.OfType<WakePresentationDto>();
                    break;
            }

            switch (timeOfDay)
            {
                case StatsQueryTimeOfDayEnum.Day:
                    retval = retval.Where(x => x.IsNight == false);
                    break;
                case StatsQueryTimeOfDayEnum.Night:
                    retval = retval.Where(x => x.IsNight);
                    break;
            }

            // The duration must be strictly positive here, so zero-length entries drop out before
            // the >= 0 checks used by callers.
            return retval.Where(x => x.Start != DateTime.MinValue && x.End != DateTime.MinValue && x.Duration.IsGreatThanZero());
        }
    }
}
