/*
 * Builds the mixed list of sleeps and wake periods for one child's day and deletes sleeps. The
 * day's sleeps, the previous day's sleeps and, for past days, the first sleep of the next day are
 * loaded with time zones taken into account. They are then handed to a list strategy chosen by the
 * day calculation setting. Deleting a sleep also cancels the automatic reminders when it is the
 * child's latest sleep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Strategies;
using BabySleepTracker.Models.Dto.Sleeps;
using Plugin.LocalNotification;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class SleepService : ISleepService
    {
        private readonly ISleepRepository _sleepRepository;

        public IReadOnlyList<ISleepOrWakeDto> GetSleepsAndWakesList(DateTime date, int childId)
        {
            var sleeps = _sleepRepository.GetOrderedSleepsForDate(childId, date, considerTimeZones: true);

            // In LastNightSleep mode the day is re-anchored to the calendar date of the first
            // sleep's start. The previous day is then counted from that date.
            if (sleeps.Any() && AppSettings.DayCalculation == DayCalculationType.LastNightSleep)
                date = sleeps.First().StartTime.Date;

            var prevSleeps = _sleepRepository.GetOrderedSleepsForDate(childId, date.AddDays(-1), considerTimeZones: true);

            SleepDto nextSleep = null;
            // The next day's first sleep is fetched only when IsLessToday holds for the date.
            // Otherwise nextSleep stays null for the strategy.
            if (NodaTimeHelper.IsLessToday(date))
            {
                nextSleep = _sleepRepository
                    .GetOrderedSleepsForDate(childId, date.AddDays(1), considerTimeZones: true)
                    ?.FirstOrDefault();
            }

            ISleepListStrategy strategy = AppSettings.DayCalculation == DayCalculationType.LastNightSleep
                ? (ISleepListStrategy) new LastNightSleepListStrategy()
                : new MidnightSleepListStrategy();

            return strategy.GenerateSleepList(date, sleeps, prevSleeps, nextSleep);
        }
        
        /// <summary>
        /// The four automatic reminder ids are cancelled only when the deleted sleep is the child's
        /// most recent one. Deleting an older sleep leaves them scheduled. The delete itself always
        /// runs.
        /// </summary>
        public void RemoveSleep(int sleepId, int childId)
        {   
            var sleep = _sleepRepository.GetLastSleep(childId);
            if (sleep != null && sleep.DbId == sleepId)
            {
                LocalNotificationCenter.Current.Cancel(NotificationsPreferences.DaySleepStartNotification_Id);
                LocalNotificationCenter.Current.Cancel(NotificationsPreferences.DaySleepEndNotification_Id);
                LocalNotificationCenter.Current.Cancel(NotificationsPreferences.NightSleepStartNotification_Id);
                LocalNotificationCenter.Current.Cancel(NotificationsPreferences.NightSleepEndNotification_Id);
            }
            _sleepRepository.Delete(sleepId);
        }

        /// <summary>
        /// Looks up the sleep to learn its child. An unknown id does nothing, and nothing is
        /// deleted.
        /// </summary>
        public void RemoveSleep(int sleepId)
        {
            var sleep = _sleepRepository.Find(sleepId);
            if (sleep != null)
                RemoveSleep(sleep.DbId, sleep.ChildId);
        }

        public SleepService(ISleepRepository sleepRepository)
        {
            _sleepRepository = sleepRepository;
        }
    }
}
