/*
 * Schedules local reminders about a child's sleeps from the stored notification conditions.
 * ProcessRegularSleepAsync cancels the reminders recorded on earlier sleeps. It then picks
 * conditions for the last sleep by whether that sleep has ended and whether it is a night sleep,
 * and schedules each one at the sleep's start or end plus the condition's interval.
 * ProcessFutureSleepAsync does the same for the nearest planned sleep, at its start minus the
 * interval. Each new reminder takes the next id above the highest id stored in the conditions.
 * That id is written back to its condition and, for regular sleeps, added to the sleep's
 * Notifications, so a later run can cancel it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using NodaTime;
using Plugin.LocalNotification.Platforms.Shared;
using Xamarin.Essentials;

#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed

namespace BabySleepTracker.Features.Notifications.Infrastructure
{
    public sealed class NotificationsFacade : INotificationsFacade
    {
        private readonly ISleepRepository _sleepRepository;
        private readonly IPlanningSleepRepository _planningSleepRepository;

        /// <summary>
        /// Converts the app request into a plugin request and returns the plugin's Show result. A
        /// null description falls back to the generic notification text. Only the Daily and
        /// TimeInterval repeat types are copied; any other value leaves the plugin schedule's
        /// default repeat.
        /// </summary>
        public async Task<bool> CreateAsync(NewNotificationRequest request, int notificationId)
        {
            NotificationRequest newItem = new NotificationRequest
            {
                Title = LocalizedResources.AppTitle,
                Description = request.Description ?? LocalizedResources.Notification,
                NotificationId = notificationId,
                CategoryType = NotificationCategoryType.Reminder,
                Schedule = new NotificationRequestSchedule
                {
                    NotifyTime = request.NotifyTime
                },
                Silent = request.WithoutSound
            };
            
            switch (request.RepeatType)
            {
                case NotificationRepeat.Daily:
                    newItem.Schedule.RepeatType = NotificationRepeat.Daily;
                    break;
                case NotificationRepeat.TimeInterval:
                    newItem.Schedule.RepeatType = NotificationRepeat.TimeInterval;
                    newItem.Schedule.NotifyRepeatInterval = request.RepeatInterval;
                    break;
            }

            // Android needs a channel, a small icon and a priority; other platforms keep the
            // plugin defaults.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                newItem.Android.ChannelId = App.AndroidConfig.AndroidNotificationChannelId;
                newItem.Android.IconSmallName = new Plugin.LocalNotification.Platforms.Shared.AndroidOption.AndroidIcon("ic_notification");
                newItem.Android.Priority = Plugin.LocalNotification.Platforms.Shared.AndroidOption.AndroidPriority.High;
            }

            return await LocalNotificationCenter.Current.Show(newItem);
        }

        public async Task ProcessRegularSleepAsync(string childId)
        {
            // This runs before the last sleep is fetched, so every reminder listed on this child's
            // sleeps is cancelled and the cleared lists are saved first.
            ClearOldRegularNotifications(childId);

            SleepDto currentSleep = await Task.Run(() => _sleepRepository.GetLastSleep(childId));

            if (currentSleep != null)
            {
                NotificationConditionsHelper.CancelNotifications(currentSleep.Notifications);
                // An ended sleep selects AfterEnd conditions and an ongoing sleep selects
                // AfterStart conditions. This guarantees that End has a value wherever an AfterEnd
                // time is computed below.
                NotificationsStartingPointEnum startingPoint = currentSleep.End.HasValue
                    ? NotificationsStartingPointEnum.AfterEnd
                    : NotificationsStartingPointEnum.AfterStart;
                // The cast maps a night sleep to enum value 1 and a day sleep to value 0.
                NotificationConditionSleepTypeEnum sleepType = (NotificationConditionSleepTypeEnum) (currentSleep.IsNight ? 1 : 0);
                
                IReadOnlyList<NotificationCondition> conditions = NotificationConditionsHelper.Get(startingPoint, sleepType);

                if (conditions.Any())
                {
                    await ProcessRegularSleepImpl(conditions, currentSleep);
                }
            }
            else
            {
                IReadOnlyList<NotificationCondition> allConditions = NotificationConditionsHelper.Get();
                // With no sleep at all, the last ids of all conditions not marked ForFutureSleep
                // are cancelled.
                LocalNotificationCenter.Current.Cancel(allConditions.Where(x => !x.ForFutureSleep).Select(x => x.NotificationId).ToArray());
            }
        }

        public async Task ProcessFutureSleepAsync(string childId)
        {
            ClearOldFutureNotifications(childId);
            
            NotificationsStartingPointEnum startingPoint = NotificationsStartingPointEnum.BeforeStart;
            NotificationConditionSleepTypeEnum sleepTypeEnum = NotificationConditionSleepTypeEnum.FutureSleep;
            
            IReadOnlyList<NotificationCondition> conditions = NotificationConditionsHelper.Get(startingPoint, sleepTypeEnum);

            FutureSleepDto nextSleep = await Task.Run(() => _planningSleepRepository.GetNearestSleep(childId));

            if (nextSleep != null)
            {
                // Each condition's previous id is cancelled inside ProcessFutureSleepImpl before
                // it is rescheduled.
                await ProcessFutureSleepImpl(conditions, nextSleep.Start.DateTime);
            }
            else
            {
                // With no planned sleep, the ids of all BeforeStart future-sleep conditions are
                // cancelled.
                LocalNotificationCenter.Current.Cancel(conditions.Select(x => x.NotificationId).ToArray());
            }
        }

        public NotificationsFacade(ISleepRepository sleepRepository,
            IPlanningSleepRepository planningSleepRepository)
        {
            _sleepRepository = sleepRepository;
            _planningSleepRepository = planningSleepRepository;
            
        }

        private async Task ProcessRegularSleepImpl(IReadOnlyList<NotificationCondition> newConditions,
            SleepDto sleep)
        {
            List<NotificationCondition> conditionsForProcess = new List<NotificationCondition>();

            // Cancels the previous id of every candidate condition before deciding which ones
            // apply again.
            LocalNotificationCenter.Current.Cancel(newConditions.Select(x => x.NotificationId).ToArray());

            // Numbered conditions apply only to the Nth sleep of the same kind today; unnumbered
            // conditions serve as the fallback.
            NotificationCondition[] conditionsWithSleepNumber = newConditions.Where(x => x.SleepNumber.HasValue).ToArray();
            NotificationCondition[] conditionsWithoutSleepNumber = newConditions.Where(x => !x.SleepNumber.HasValue).ToArray();

            if (conditionsWithSleepNumber.Any())
            {
                // Get already filtered by one sleep type, so the first numbered condition gives
                // the night or day kind for all of them.
                bool isNight = conditionsWithSleepNumber[0].SleepTime == (int) NotificationConditionSleepTypeEnum.NightSleep;
                // The position of the current sleep in today's present sleeps of the same kind is
                // its 0-based number. For example, the third day sleep has index 2 and matches
                // conditions with SleepNumber 3.
                List<ISleep> sleeps = SleepListStrategy.Get().GetSleepsAndWakes(NodaTimeHelper.Today, ChildrenRepository.Cache.SyncId)
                                                       .OfType<ISleep>()
                                                       .Where(x => x.IsPresent() && x.IsNight == isNight)
                                                       .ToList();
                int currentSleepNumber = -1;

                for (int i = 0; i < sleeps.Count; i++)
                {
                    if (sleeps[i].DbId == sleep.DbId)
                    {
                        currentSleepNumber = i;
                        break;
                    }
                }

                if (currentSleepNumber != -1)
                {
                    conditionsForProcess.AddRange(conditionsWithSleepNumber.Where(x => x.SleepNumber == currentSleepNumber + 1));
                }
            }

            // If the sleep is not found today, or no numbered condition matches its position, the
            // unnumbered conditions are used instead.
            if (!conditionsForProcess.Any())
            {
                conditionsForProcess.AddRange(conditionsWithoutSleepNumber);
            }

            // New ids continue from the highest id over all conditions and increase by one for
            // each reminder that is scheduled.
            int maxId = NotificationConditionsHelper.GetMaxId();

            foreach (NotificationCondition conditionForProcess in conditionsForProcess)
            {
                string interval = conditionForProcess.Interval;
                bool isStart = conditionForProcess.StartingPoint == (int) NotificationsStartingPointEnum.AfterStart;
                DateTimeOffset time = isStart ? sleep.Start : sleep.End.Value;
                // The reminder time is the sleep time plus the interval. For example, a start of
                // 22:00 with a 1h30m interval gives 23:30. No reminder is made when the interval
                // is not positive or the result is not after now.
                var (newInterval, newTime) = GetAdditionNotifyTime(interval, time);

                if (newTime.HasValue)
                {
                    string description;

                    // Custom text from the condition takes precedence; otherwise a localized
                    // template for night or day, start or end, is filled with the interval as a
                    // duration string.
                    if (!string.IsNullOrWhiteSpace(conditionForProcess.Text))
                    {
                        description = conditionForProcess.Text;
                    }
                    else
                    {
                        string descriptionTemplate;

                        if (sleep.IsNight)
                        {
                            descriptionTemplate = isStart
                                ? LocalizedResources.Notifications_FromNightStart
                                : LocalizedResources.Notifications_FromNightEnd;
                        }
                        else
                        {
                            descriptionTemplate = isStart
                                ? LocalizedResources.Notifications_FromDayStart
                                : LocalizedResources.Notifications_FromDayEnd;
                        }

                        description = string.Format(descriptionTemplate,
                                                    StringManager.GetDurationString(newInterval, true));
                    }

                    maxId++;
                    await CreateNotificationAfterImplementation(newTime.Value, description, maxId);
                    // The id is recorded on the sleep and saved each time, so
                    // ClearOldRegularNotifications can cancel it on the next run.
                    sleep.Notifications.Add(maxId.ToString());
                    _sleepRepository.AddOrUpdate(sleep, true);
                    
                    conditionForProcess.NotificationId = maxId;
                    // Stores the new id on the condition; UpdateCondition finds the stored copy by
                    // its other four fields.
                    NotificationConditionsHelper.UpdateCondition(conditionForProcess);
                }
            }
        }

        private async Task ProcessFutureSleepImpl(
            IReadOnlyList<NotificationCondition> allConditions,
            DateTime nextSleepStart)
        {
            // With no conditions there is nothing to cancel or schedule.
            if (!allConditions.Any())
            {
                return;
            }

            foreach (NotificationCondition condition in allConditions)
            {
                LocalNotificationCenter.Current.Cancel(condition.NotificationId);
            }

            int maxId = NotificationConditionsHelper.GetMaxId();

            foreach (NotificationCondition conditionForProcess in allConditions)
            {
                string interval = conditionForProcess.Interval;
                // The reminder time is the planned start minus the interval. For example, 14:00
                // with a 30 minute interval gives 13:30. A time at or before now is dropped.
                var (newInterval, newTime) = GetSubtractionNotifyTime(interval, nextSleepStart);

                if (newTime.HasValue)
                {
                    string description;

                    if (!string.IsNullOrWhiteSpace(conditionForProcess.Text))
                    {
                        description = conditionForProcess.Text;
                    }
                    else
                    {
                        // Without custom text, the description is the localized sleep prompt
                        // followed by the interval as a duration string.
                        description = LocalizedResources.Notification_TimeToSleep + " " + StringManager.GetDurationString(newInterval, true);
                    }

                    maxId++;
                    await CreateNotificationBeforeImplementation(newTime.Value, description, maxId);
                    conditionForProcess.NotificationId = maxId;
                    NotificationConditionsHelper.UpdateCondition(conditionForProcess);
                }
            }
        }

        /// <summary>
        /// Schedules one non-repeating reminder. After it is shown, the notifications list page is
        /// flagged to refresh its data. Exceptions are logged and not rethrown, so the caller goes
        /// on to record the id even when showing failed, and CreateAsync's bool result is not
        /// checked.
        /// </summary>
        private async Task CreateNotificationAfterImplementation
            (DateTime notifyTime, string description, int id)
        {
            NotificationsBuilder builder = new NotificationsBuilder()
                .Description(description)
                .RepeatType(NotificationRepeat.No)
                .NotifyTime(notifyTime);
            
            NewNotificationRequest request = builder.Build();

            try
            {
                await CreateAsync(request, id);
                NavigationHelper.Add("NotificationsListPage", ViewModelBase.NeedRefreshDataKey);
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }
        }
        
        /// <summary>
        /// This has the same body as CreateNotificationAfterImplementation and is used for
        /// reminders before planned sleeps.
        /// </summary>
        private async Task CreateNotificationBeforeImplementation
            (DateTime notifyTime, string description, int id)
        {
            NotificationsBuilder builder = new NotificationsBuilder()
                .Description(description)
                .RepeatType(NotificationRepeat.No)
                .NotifyTime(notifyTime);
            
            NewNotificationRequest request = builder.Build();

            try
            {
                await CreateAsync(request, id);
                NavigationHelper.Add("NotificationsListPage", ViewModelBase.NeedRefreshDataKey);
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }
        }

        /// <summary>
        /// Returns the parsed interval with the time so the caller can describe the duration. The
        /// time is null when the interval is not greater than zero or when the sum is at or before
        /// now. The time is taken from the offset's DateTime, which is its local clock value.
        /// </summary>
        private static (TimeSpan, DateTime?) GetAdditionNotifyTime(string intervalString, DateTimeOffset time)
        {
            DateTime? newTime = null;
            TimeSpan interval = TimeSpanHelper.StringToTimeSpan(intervalString);

            if (interval.IsGreatThanZero())
            {
                newTime = time.DateTime.Add(interval);

                if (newTime <= NodaTimeHelper.Now)
                {
                    newTime = null;
                }
            }

            return (interval, newTime);
        }
        
        /// <summary>
        /// This mirrors GetAdditionNotifyTime but subtracts the interval from a planned start, with
        /// the same null cases.
        /// </summary>
        private static (TimeSpan, DateTime?) GetSubtractionNotifyTime(string intervalString, DateTime time)
        {
            DateTime? newTime = null;
            TimeSpan interval = TimeSpanHelper.StringToTimeSpan(intervalString);

            if (interval.IsGreatThanZero())
            {
                newTime = time.Subtract(interval);

                if (newTime <= NodaTimeHelper.Now)
                {
                    newTime = null;
                }
            }

            return (interval, newTime);
        }
        
        /// <summary>
        /// Cancels and empties the notification lists of this child's sleeps, then saves all of
        /// them in one call.
        /// </summary>
        private void ClearOldRegularNotifications(string childId)
        {
            IReadOnlyList<SleepDto> lastSleeps = _sleepRepository.GetSleepWithNotifications(childId);

            foreach (SleepDto lastSleep in lastSleeps)
            {
                NotificationConditionsHelper.CancelNotifications(lastSleep.Notifications);
                lastSleep.Notifications.Clear();
            }
            
            _sleepRepository.AddOrUpdate(lastSleeps, true);
        }
        
        /// <summary>
        /// Same clearing for planned sleeps, but each planned sleep is saved on its own.
        /// </summary>
        private void ClearOldFutureNotifications(string childId)
        {
            IReadOnlyList<FutureSleepDto> futureSleeps = _planningSleepRepository.GetSleepWithNotifications(childId);

            foreach (FutureSleepDto futureSleep in futureSleeps)
            {
                NotificationConditionsHelper.CancelNotifications(futureSleep.Notifications);
                futureSleep.Notifications.Clear();
                _planningSleepRepository.AddOrUpdate(futureSleep, true);
            }
        }
    }
}
