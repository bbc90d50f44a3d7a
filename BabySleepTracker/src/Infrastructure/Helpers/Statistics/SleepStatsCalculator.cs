/*
 * Computes sleep and wake statistics as extension methods over ISleepOrWake items. Most methods go
 * through Filter, which narrows by sleep or wake type and by the IsNight flag. Filter then keeps
 * only items whose Start and End are both set and whose DurationForStats passes IsGreatThanZero;
 * totals, averages, counts and indexed lookups work on that view. Several methods that take
 * IReadOnlyList walk the unfiltered list instead and look at the item right after a wake, so list
 * order decides their results. When nothing matches, the TimeSpan methods return TimeSpan.Zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;

namespace BabySleepTracker.Infrastructure.Helpers.Statistics;

public static class SleepStatsCalculator
{
    /// <summary>
    /// Get duration
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static TimeSpan GetDuration(this IEnumerable<ISleepOrWake> input)
    {
        // A null type and a null isNight turn off both narrowing steps, so this sums every dated
        // item that passes the duration check.
        return GetDuration(input, null, null);
    }

    /// <summary>
    /// Get duration
    /// </summary>
    /// <param name="input"></param>
    /// <param name="queryType">duration type</param>
    /// <param name="isNight">is night duration</param>
    /// <returns></returns>
    public static TimeSpan GetDuration(this IEnumerable<ISleepOrWake> input, Type queryType, bool? isNight = null)
    {
        TimeSpan duration = TimeSpan.Zero;

        IEnumerable<ISleepOrWake> items = Filter(input, queryType, isNight).Where(DatePredicate);

        // Example: day sleeps of 45 and 90 minutes that pass Filter add up to 2 h 15 min.
        foreach (ISleepOrWake item in items)
        {
            TimeSpan itemDuration = item.DurationForStats();

            if (itemDuration.IsGreatOrEqualsThanZero())
            {
                duration += itemDuration;
            }
        }

        return duration;
    }

    /// <summary>
    /// Get average duration
    /// </summary>
    /// <param name="input"></param>
    /// <param name="queryType"></param>
    /// <param name="isNight"></param>
    /// <returns></returns>
    public static TimeSpan GetAverageDuration(this IEnumerable<ISleepOrWake> input, Type queryType, bool isNight)
    {
        TimeSpan duration = TimeSpan.Zero;

        ISleepOrWake[] items = Filter(input, queryType, isNight).ToArray();

        // The Any guard matters because Enumerable.Average throws on an empty sequence; with no
        // qualifying items the result stays zero.
        if (items.Any(DatePredicate))
        {
            // Average works on ticks as a double, and Convert.ToInt64 rounds it to the nearest
            // tick. Example: 30 and 60 minute sleeps average to 45 minutes.
            long averageTicksDuration = Convert.ToInt64(items.Where(DatePredicate).Average(x => x.DurationForStats().Ticks));

            if (averageTicksDuration > 0)
            {
                duration = new TimeSpan(averageTicksDuration);
            }
        }

        return duration;
    }

    /// <summary>
    /// Counts only items that survive Filter, so undated items and items failing the duration check
    /// are not counted.
    /// </summary>
    public static int GetCount(this IEnumerable<ISleepOrWake> input, Type queryType, bool isNight)
    {
        return Filter(input, queryType, isNight).Count();
    }

    /// <summary>
    /// Last wake (include 0 duration) during day / находим дневной сон за сегодня
    /// </summary>
    /// <param name="input">items to search</param>
    public static TimeSpan GetLastDayWake(this IReadOnlyList<ISleepOrWake> input)
    {
        return GetLastWakeImpl(input, false);
    }

    /// <summary>
    /// Last wake (include 0 duration) at night / находим ночную бодрость за сегодня
    /// </summary>
    /// <param name="input">items to search</param>
    public static TimeSpan GetLastNightWake(this IReadOnlyList<ISleepOrWake> input)
    {
        return GetLastWakeImpl(input, true);
    }

    /// <summary>
    /// Get Awakening Time
    /// </summary>
    /// <param name="input">items to search</param>
    public static TimeSpan GetAwakeningTime(this IReadOnlyCollection<ISleepOrWake> input)
    {
        TimeSpan result = TimeSpan.Zero;

        // Takes the first day wake in list order and reports its start as a time of day; when
        // there is none, the first day sleep's start is used. A zero result cannot be told apart
        // from midnight.
        ISleepOrWake item = Filter(input, typeof(IWake), false).FirstOrDefault();

        if (item != null)
        {
            result = item.Start.TimeOfDay;
        }
        else
        {
            ISleepOrWake sleptItem = Filter(input, typeof(ISleep), false).FirstOrDefault();

            if (sleptItem != null)
            {
                result = sleptItem.Start.TimeOfDay;
            }
        }

        return result;
    }

    /// <summary>
    /// Get night sleep begin time
    /// </summary>
    /// <param name="input">items</param>
    /// <param name="calculationType">wake-ups or total sleeping time</param>
    /// <returns>begin time of night sleep</returns>
    public static TimeSpan GetNightSleepBeginTime(this IReadOnlyList<ISleepOrWake> input, SleepDayCalculationEnum calculationType)
    {
        TimeSpan result = TimeSpan.Zero;

        // In Midnight mode the start comes from the item right after the last day wake in the
        // unfiltered list, and only if that item is flagged IsNight. That item is not itself
        // filtered. In the other mode the start of the first filtered night sleep is used.
        if (calculationType == SleepDayCalculationEnum.Midnight)
        {
            ISleepOrWake item = Filter(input, typeof(IWake), false).LastOrDefault();

            if (item != null)
            {
                int index = input.IndexOf(item);

                if (index > -1)
                {
                    ISleepOrWake sleptItem = input.ElementAtOrDefault(index + 1);

                    if (sleptItem is { IsNight: true })
                    {
                        result = sleptItem.Start.TimeOfDay;
                    }
                }
            }
        }
        else
        {
            ISleepOrWake item = Filter(input, typeof(ISleep), true).FirstOrDefault();

            if (item != null)
            {
                result = item.Start.TimeOfDay;
            }
        }

        return result;
    }

    /// <summary>
    /// Get wake duration between day sleeps
    /// </summary>
    /// <param name="input">items</param>
    /// <param name="wakeIndex">wake item index (0, 1, 2, ...)</param>
    public static TimeSpan GetWakeBetweenDaySleeps(this IReadOnlyList<ISleepOrWake> input, int wakeIndex)
    {
        TimeSpan duration = TimeSpan.Zero;

        int index = -1;

        // Day wakes are numbered in order of appearance in the unfiltered list, so wakes that
        // Filter would drop still take an index. A negative or too large wakeIndex leaves the
        // result zero.
        for (int i = 0; i < input.Count; i++)
        {
            ISleepOrWake sleepOrWake = input[i];

            if (sleepOrWake is IWake { IsNight: false })
            {
                index++;

                if (index == wakeIndex)
                {
                    // Wake 0 is returned as it is. A later wake counts only when the item right
                    // after it exists and is a day item. Example: in wake, sleep, wake, night
                    // sleep, index 1 gives zero because the following item is a night one.
                    if (wakeIndex > 0)
                    {
                        ISleepOrWake sleeping = input.ElementAtOrDefault(i + 1);

                        if (sleeping is { IsNight: false })
                        {
                            duration = sleepOrWake.DurationForStats();
                        }
                    }
                    else
                    {
                        duration = sleepOrWake.DurationForStats();
                    }

                    break;
                }
            }
        }

        return duration;
    }

    /// <summary>
    /// Get wake duration between night sleeps
    /// </summary>
    /// <param name="input">items</param>
    /// <param name="wakeIndex">wake item index (0, 1, 2, ...)</param>
    public static TimeSpan GetWakeBetweenNightSleeps(this IReadOnlyList<ISleepOrWake> input, int wakeIndex)
    {
        TimeSpan duration = TimeSpan.Zero;

        int index = -1;

        for (int i = 0; i < input.Count; i++)
        {
            ISleepOrWake sleepOrWake = input[i];

            // Mirrors GetWakeBetweenDaySleeps with night wakes, requiring a following night item
            // for indexes above zero.
            if (sleepOrWake is IWake { IsNight: true })
            {
                index++;

                if (index == wakeIndex)
                {
                    if (wakeIndex > 0)
                    {
                        ISleepOrWake sleeping = input.ElementAtOrDefault(i + 1);

                        if (sleeping is { IsNight: true })
                        {
                            duration = sleepOrWake.DurationForStats();
                        }
                    }
                    else
                    {
                        duration = sleepOrWake.DurationForStats();
                    }

                    break;
                }
            }
        }

        return duration;
    }

    public static TimeSpan GetDaySleepDuration(this IEnumerable<ISleepOrWake> input, int index)
    {
        // The index counts filtered day sleeps only, unlike the wake methods above, which number
        // raw items. An out-of-range or negative index yields null and therefore zero.
        ISleepOrWake item = Filter(input, typeof(ISleep), false).ElementAtOrDefault(index);

        return item?.DurationForStats() ?? TimeSpan.Zero;
    }

    public static TimeSpan GetDaySleepStart(this IEnumerable<ISleepOrWake> input, int index)
    {
        ISleepOrWake item = Filter(input, typeof(ISleep), false).ElementAtOrDefault(index);

        return item?.Start.TimeOfDay ?? TimeSpan.Zero;
    }

    public static TimeSpan GetNightSleepStart(this IEnumerable<ISleepOrWake> input, int index)
    {
        ISleepOrWake item = Filter(input, typeof(ISleep), true).ElementAtOrDefault(index);

        return item?.Start.TimeOfDay ?? TimeSpan.Zero;
    }

    public static TimeSpan GetNightSleepDuration(this IEnumerable<ISleepOrWake> input, int index)
    {
        ISleepOrWake item = Filter(input, typeof(ISleep), true).ElementAtOrDefault(index);

        return item?.DurationForStats() ?? TimeSpan.Zero;
    }

    /// <summary>
    /// Filter sleep and wake items
    /// </summary>
    /// <remarks>
    /// final items: non zero duration, have start and end
    /// </remarks>
    public static IEnumerable<ISleepOrWake> Filter(this IEnumerable<ISleepOrWake> items, Type queryType = null, bool? isNight = null)
    {
        IEnumerable<ISleepOrWake> returnItems = items;

        //filter by type
        if (queryType != null)
        {
            // A type other than ISleep or IWake applies no type narrowing, so such a queryType
            // returns both kinds.
            if (queryType == typeof(ISleep))
            {
                returnItems = returnItems.OfType<ISleep>();
            }
            else if (queryType == typeof(IWake))
            {
                returnItems = returnItems.OfType<IWake>();
            }
        }

        //filter by day or night
        if (isNight != null)
        {
            returnItems = returnItems.Where(x => x.IsNight == isNight);
        }

        //filter by objects
        return returnItems.Where(x => DatePredicate(x) && x.DurationForStats().IsGreatThanZero());
    }

    /// <summary>
    /// Filter by dates
    /// </summary>
    private static bool DatePredicate(ISleepOrWake item)
    {
        // DateTimeOffset.MinValue serves as the unset marker; an item qualifies only when both
        // Start and End differ from it.
        return item.Start != DateTimeOffset.MinValue && item.End != DateTimeOffset.MinValue;
    }

    /// <summary>
    /// Last wake
    /// </summary>
    /// <param name="input">items</param>
    /// <param name="isNight">true - night wake, false - day wake</param>
    /// <returns>duration</returns>
    private static TimeSpan GetLastWakeImpl(IReadOnlyList<ISleepOrWake> input, bool isNight)
    {
        TimeSpan duration = TimeSpan.Zero;

        // Only the last wake with the requested IsNight flag is considered; earlier wakes of that
        // kind are not tried even if this one is rejected below.
        IWake wake = input.OfType<IWake>().LastOrDefault(x => x.IsNight == isNight);

        if (wake != null)
        {
            int index = input.IndexOf(wake);

            // Index 0 is included, so a wake that is the first item in the list is still
            // counted.
            if (index > -1 && index < input.Count)
            {
                // The item right after the wake must exist and carry the opposite IsNight flag;
                // only that flag is checked, not whether the item is a sleep. Example: in day
                // sleep, day wake, night sleep, the day wake's duration is returned, but a day
                // wake at the end of the list gives zero.
                ISleepOrWake prevObject = input.ElementAtOrDefault(index + 1);

                // next object is sleep
                if (prevObject != null && prevObject.IsNight == !isNight)
                {
                    TimeSpan wakeDuration = wake.DurationForStats();

                    if (wakeDuration.IsGreatOrEqualsThanZero())
                    {
                        duration = wakeDuration;
                    }
                }
            }
        }

        return duration;
    }
}
