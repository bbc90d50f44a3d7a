/*
 * Builds one calendar day's sleep list cut at midnight, then prepares a list for display.
 * GenerateSleepList orders the day's sleeps by start and interleaves wakes through GetSleepList.
 * It adds a leading wake from 00:00 or a trailing wake to now or to the next midnight when the
 * neighbouring day's sleep is close enough. SetTimeLabelsAndOrder adds 0:00 and past-midnight
 * labels around edge wakes, numbers present sleep cells per SleepListPreferences, then reverses
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Areas.Sleeps.SleepList.Models;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Strategies
{
    public sealed class MidnightSleepListStrategy : SleepListStrategyBase
    {
        public override IReadOnlyList<ISleepOrWakeDto> GenerateSleepList(DateTime date,
            IReadOnlyList<SleepDto> sleepsDate, IReadOnlyList<SleepDto> sleepsLastDate,
            SleepDto firstSleepNextDate)
        {
            // Takes the last entry that started on the previous day; list order decides which one,
            // since sleepsLastDate is not sorted here.
            var lastSleepInLastDate = sleepsLastDate.LastOrDefault(x => x.StartTime.Date == date.AddDays(-1).Date);

            var orderedDailySleeps = sleepsDate
                .OrderBy(x => x.StartTime)
                .ToArray();

            var sleepList = new List<ISleepOrWakeDto>(orderedDailySleeps.Length * 2);

            if (orderedDailySleeps.Any())
            {
                var firstDailySleep = orderedDailySleeps.First();

                var firstSleepTime = firstDailySleep.StartTime;

                if (firstSleepTime.Date == date.Date)
                {
                    var remain = firstSleepTime.TimeOfDay;

                    // A leading wake needs the first sleep to start on this date after 00:00 by
                    // IsGreatThanZero, and a finished sleep on the previous day; a sleep carried
                    // over from yesterday already covers midnight.
                    if (remain.IsGreatThanZero() && lastSleepInLastDate?.EndTime != null)
                    {
                        var lastWakeDuration = TimeSpanHelper.GetDuration(lastSleepInLastDate.EndTime.GetValueOrDefault(NodaTimeHelper.Now),
                            firstDailySleep.StartTime);

                        // Only a gap under 12 hours counts: a previous end at 21:30 and a first
                        // sleep at 07:00 give 9.5 hours and add a wake from 00:00, while 18:00 to
                        // 08:00 gives 14 hours and adds nothing.
                        if (lastWakeDuration.TotalHours < 12)
                        {
                            var firstWake = new WakePresentationDto(date.Date, firstDailySleep.StartTime, firstDailySleep.IsNight)
                            {
                                PresentationDate = firstSleepTime.Date
                            };

                            sleepList.Add(firstWake);
                        }
                    }
                }
            }

            sleepList.AddRange(GetSleepList(date, orderedDailySleeps));

            var lastSleep = orderedDailySleeps.LastOrDefault();

            // An unfinished last sleep, or one ending after the next midnight, gets no trailing
            // wake.
            if (lastSleep?.EndTime != null
                && lastSleep.EndTime < date.AddDays(1).Date)
            {
                // For today, the trailing wake runs from the last sleep's end up to the current
                // moment.
                if (NodaTimeHelper.IsToday(date.Date))
                {
                    var lastSleepWake = new WakePresentationDto(lastSleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now), NodaTimeHelper.Now,
                        lastSleep.IsNight)
                    {
                        PresentationDate = lastSleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now).Date
                    };

                    sleepList.Add(lastSleepWake);
                }
                else
                {
                    if (firstSleepNextDate != null 
                        && firstSleepNextDate.StartTime.TimeOfDay >= TimeSpan.Zero)
                    {
                        var lastWakeDuration = TimeSpanHelper.GetDuration(lastSleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now),
                            firstSleepNextDate.StartTime);

                        // Same 12-hour rule: an end at 20:00 and a next-day first sleep at 06:00
                        // give 10 hours, so a wake from 20:00 to midnight is added; with no
                        // next-day sleep, no wake is added.
                        if (lastWakeDuration.TotalHours < 12)
                        {
                            var lastSleepWake = new WakePresentationDto(lastSleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now), date.AddDays(1).Date,
                                lastSleep.IsNight)
                            {
                                PresentationDate = lastSleep.EndTime.GetValueOrDefault(NodaTimeHelper.Now).Date
                            };

                            sleepList.Add(lastSleepWake);
                        }
                    }
                }
            }
            
            return sleepList;
        }

        public override IReadOnlyCollection<object> SetTimeLabelsAndOrder(object state)
        {
            // The state must be a Tuple<DateTime, IReadOnlyList<ISleepOrWake>>; any other object
            // throws InvalidCastException here.
            var (date, sleepList) = (Tuple<DateTime, IReadOnlyList<ISleepOrWake>>)state;
            
            var result = new List<object>(15);

            if (sleepList.FirstOrDefault() is IWake)
            {
                result.Add(new SleepListTimeItem(TimeSpan.Zero));
            }
            
            result.AddRange(sleepList);
            
            // The variable holds the last item. A wake ending on a later date, as one running to
            // the next midnight does, gets a label one second past 24:00; a wake ending today gets
            // none.
            if (sleepList.LastOrDefault() is IWake firstWake)
            {
                if (firstWake.End.HasValue)
                {
                    var realEndDate = firstWake.End.Value.Date;
                    
                    if (realEndDate > date.Date)
                    {
                        result.Add(new SleepListTimeItem(new TimeSpan(24, 0, 1)));
                    }
                }
            }
            
            if (SleepListPreferences.SleepNumberingType != SleepNumberingTypeEnum.None)
            {
                var presentationList = result.OfType<SleepCellItem>()
                    .Where(x => x.TimeState == TimeStateEnum.Present)
                    .ToArray();

                ProcessNumbering(presentationList);
            }

            // Numbering runs before this reversal, so orders follow the input sequence while the
            // returned list runs the other way, with the past-midnight label first and the 0:00
            // label last.
            result.Reverse();

            return result;
        }
    }
}
