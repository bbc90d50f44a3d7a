/*
 * Builds one day's display list of sleeps and wake windows. It first adds a wake carried over from
 * the end of the previous day's night sleep, then the day's own sleeps from the base GetSleepList.
 * When that leaves the list empty for today, it falls back to the wake after last night's sleep or
 * to yesterday's sleeps. Last comes a trailing wake that runs to now, or towards the next day's
 * first sleep. GetWakeTillNow reads the final entry, so it must run after everything else has been
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Infrastructure.Strategies
{
    public sealed class LastNightSleepListStrategy : SleepListStrategyBase
    {
        public override IReadOnlyList<ISleepOrWakeDto> GenerateSleepList(DateTime date,
            IReadOnlyList<SleepDto> sleepsDate,
            IReadOnlyList<SleepDto> sleepsLastDate,
            SleepDto firstSleepNextDate)
        {
            // Sorts the day's records by start time before they are listed.
            var sleeps = sleepsDate
                .OrderBy(x => x.StartTime)
                .ToArray();

            var list = new List<ISleepOrWakeDto>(sleeps.Length * 2);

            // GetWakeFromYesterday calls Last(), which throws on an empty sequence, so this guard
            // must stay.
            if (sleepsLastDate is not null && sleepsLastDate.Any())
            {
                var wake = GetWakeFromYesterday(date, sleeps, sleepsLastDate);

                if (wake is not null)
                {
                    list.Add(wake);
                }
            }

            list.AddRange(GetSleepList(date, sleeps));

            // The fallback runs only when nothing was produced, the date is today, and yesterday
            // has records.
            if (list.Any() is false && NodaTimeHelper.IsToday(date) && sleepsLastDate?.Any() is true)
            {
                var sleep = sleepsLastDate.Last();
                // An unfinished last sleep is treated as ending now.
                var end = sleep.EndTime ?? NodaTimeHelper.Now;

                if (sleep.IsNight)
                {
                    // A finished night gives a wake up to the first record of sleepsDate. An
                    // unfinished night is still running, so yesterday's list is shown instead.
                    if (sleep.EndTime is not null)
                    {
                        if (sleepsDate.Any())
                        {
                            var firstSleep = sleepsDate[0];

                            if (TimeSpanHelper.IsLess(end, firstSleep.StartTime))
                            {
                                var wake2 = new WakePresentationDto(end, firstSleep.StartTime, firstSleep.IsNight)
                                    { PresentationDate = firstSleep.StartTime.Date };

                                list.Add(wake2);
                            }
                        }
                    }
                    else
                    {
                        list.AddRange(GetSleepList(date.AddDays(-1), sleepsLastDate));
                    }
                }
                else if (TimeSpanHelper.IsLess(end, NodaTimeHelper.Now,
                        Data.Infrastructure.Helpers.TimeSpanHelperEnum.Hours, 6))
                {
                    // For a day sleep, yesterday's list is shown again only when
                    // TimeSpanHelper.IsLess(end, now, Hours, 6) holds; otherwise nothing is added.
                    list.AddRange(GetSleepList(date.AddDays(-1), sleepsLastDate));
                }
            }

            // This step has to come after all the others, because it looks at whatever entry ends
            // the list.
            var wakeTillNow = GetWakeTillNow(date, firstSleepNextDate, list);
            if (wakeTillNow is not null)
            {
                list.Add(wakeTillNow);
            }

            return list;
        }

        public override IReadOnlyCollection<object> SetTimeLabelsAndOrder(object state)
        {
            return Array.Empty<object>();
        }

        /// <summary>
        /// Получить окно бодрствования за вчера если они есть.
        /// </summary>
        /// <param name="date">Дата</param>
        /// <param name="sleepsSelectedDate">Сны за дату</param>
        /// <param name="sleepsLastDate">Сны за вчера</param>
        private static ISleepOrWakeDto GetWakeFromYesterday(DateTime date,
            IReadOnlyList<SleepDto> sleepsSelectedDate,
            IEnumerable<SleepDto> sleepsLastDate)
        {
            ISleepOrWakeDto wake = null;

            // The caller guarantees a non-empty sequence; the null-conditional access only covers
            // a null element.
            var sleep = sleepsLastDate.Last();
            if (sleep?.IsNight is true)
            {
                // A night still in progress yields no carried-over wake here.
                if (sleep.EndTime is not null)
                {
                    var end = sleep.EndTime ?? NodaTimeHelper.Now;
                    if (sleepsSelectedDate.Any())
                    {
                        var firstSleep = sleepsSelectedDate[0];

                        if (TimeSpanHelper.IsLess(end, firstSleep.StartTime))
                        {
                            // The wake spans from the end of the night to the start of the day's
                            // first sleep, and is always marked as non-night.
                            wake = new WakePresentationDto(end, firstSleep.StartTime, false);
                        }
                    }
                    else if (NodaTimeHelper.IsToday(date) && TimeSpanHelper.IsLess(end, NodaTimeHelper.Now))
                    {
                        // With no sleeps yet today, the wake runs up to now and is flagged
                        // WithoutEnd, so its IsEnded is false.
                        wake = new WakePresentationDto(end, NodaTimeHelper.Now, false) { WithoutEnd = true };
                    }
                }
            }

            if (wake is not null)
            {
                // Ties the wake to the selected day, so that its corrected start and end are
                // clipped to that day.
                wake.PresentationDate = date;
            }

            return wake;
        }

        /// <summary>
        /// Получить окно бодрствования до текущего времени.
        /// </summary>
        private static ISleepOrWakeDto GetWakeTillNow(DateTime date,
            SleepDto firstSleepNextDate,
            IEnumerable<ISleepOrWakeDto> sleepsAndWakes)
        {
            ISleepOrWakeDto wake = null;
            var lastSosDto = sleepsAndWakes.LastOrDefault();
            // A trailing wake is added only after a finished sleep; a wake entry or an open sleep
            // at the end yields nothing.
            if (lastSosDto is ISleepDto && lastSosDto.IsEnded)
            {
                if (NodaTimeHelper.IsToday(date))
                {
                    // For today, the open wake runs from that sleep's end to now and takes on its
                    // night flag and presentation date.
                    wake = new WakePresentationDto(lastSosDto.End,
                        NodaTimeHelper.Now,
                        lastSosDto.IsNight)
                    {
                        WithoutEnd = true,
                        PresentationDate = lastSosDto.PresentationDate
                    };
                }
                else if (Settings.SleepListPreferences.SleepList_ShowFirstWakeForTomorrow)
                {
                    // For a past day, the wake ends at the next day's first sleep, or at now when
                    // there is none.
                    var dateTime = firstSleepNextDate?.StartTime ?? NodaTimeHelper.Now;
                    // Without a next sleep, NightTimeHelper classifies the end time of day
                    // instead.
                    var isNight = firstSleepNextDate?.IsNight ?? Helpers.NightTimeHelper.IsNightTime(dateTime.TimeOfDay);

                    if (TimeSpanHelper.IsLess(lastSosDto.End, dateTime))
                    {
                        // Presented under the following day, since this wake leads into that day's
                        // first sleep.
                        wake = new WakePresentationDto(lastSosDto.End,
                                dateTime,
                                isNight)
                            { PresentationDate = date.AddDays(1) };
                    }
                }
            }


            return wake;
        }
    }
}
