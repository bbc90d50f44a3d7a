/*
 * Schedules local reminders through the LocalNotification plugin, either from a caller's request
 * or automatically after a sleep starts or ends. CreateAsync turns a request into a plugin
 * NotificationRequest, copies its repeat settings and adds Android channel, icon and priority,
 * then shows it. The sleep start and end entry points choose a stored interval and one of four
 * reserved ids by day or night, then pass them to CreateAutoNotificationImplementationAsync. That
 * method cancels all four reserved ids, so a new automatic reminder replaces any earlier one.
 * GetNextNotificationId advances a stored counter past those reserved ids so that user reminders
 * do not collide with them.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Areas.Notifications.Models;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using Plugin.LocalNotification;
using Plugin.LocalNotification.AndroidOption;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class NotificationsFacade : INotificationsFacade
    {
        /// <summary>
        /// Returns the plugin's Show result. A null description falls back to the generic
        /// notification text, and WithoutSound maps straight to Silent.
        /// </summary>
        public async Task<bool> CreateAsync(NewNotificationRequest request, int notificationId)
        {
            var notification = new NotificationRequest
            {
                Title = LocalizedResources.Common_AppTitle,
                Description = request.Description ?? LocalizedResources.Notification,
                NotificationId = notificationId,
                CategoryType = NotificationCategoryType.Reminder,
                Schedule = new NotificationRequestSchedule 
                {
                    NotifyTime = request.NotifyTime,
                },
                Silent = request.WithoutSound,
            };
            // Only Daily and TimeInterval are copied onto the schedule, and only TimeInterval
            // carries RepeatInterval. Any other repeat type leaves the schedule's default repeat
            // setting in place.
            switch (request.RepeatType)
            {
                case NotificationRepeat.Daily:
                    notification.Schedule.RepeatType = NotificationRepeat.Daily;
                    break;
                case NotificationRepeat.TimeInterval:
                    notification.Schedule.RepeatType = NotificationRepeat.TimeInterval;
                    notification.Schedule.NotifyRepeatInterval = request.RepeatInterval;
                    break;
            }

            // The channel id, small icon and high priority are set only on Android.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                notification.Android.ChannelId = App.AndroidConfig.AndroidNotificationChannelId;
                notification.Android.IconSmallName = new AndroidIcon("ic_notification");
                notification.Android.Priority = AndroidPriority.High;
            }

            return await LocalNotificationCenter.Current.Show(notification);
        }

        /// <summary>
        /// A night sleep uses the night interval preference and the night start id. A day sleep
        /// uses the day pair. Either way the reminder text is the wake-up message.
        /// </summary>
        public async Task CreateAfterSleepStartAsync(DateTime sleepStart, bool isNight)
        {
            string interval = isNight
                ? NotificationsPreferences.Notifications_AfterNightSleepStart_Interval
                : NotificationsPreferences.Notifications_AfterDaySleepStart_Interval;
            int notificationId = isNight
                ? NotificationsPreferences.NightSleepStartNotification_Id
                : NotificationsPreferences.DaySleepStartNotification_Id;
            await CreateAutoNotificationImplementationAsync(
                sleepStart,
                LocalizedResources.Notification_TimeToWakeUp,
                interval,
                notificationId);
        }

        /// <summary>
        /// Mirrors CreateAfterSleepStartAsync, but uses the sleep-end preferences and ids and the
        /// time-to-sleep message.
        /// </summary>
        public async Task CreateAfterSleepEndAsync(DateTime sleepEnd, bool isNight)
        {
            string interval = isNight
                ? NotificationsPreferences.Notifications_AfterNightSleepEnd_Interval
                : NotificationsPreferences.Notifications_AfterDaySleepEnd_Interval;
            int notificationId = isNight
                ? NotificationsPreferences.NightSleepEndNotification_Id
                : NotificationsPreferences.DaySleepEndNotification_Id;
            await CreateAutoNotificationImplementationAsync(
                sleepEnd,
                LocalizedResources.Notification_TimeToSleep,
                interval,
                notificationId);
        }

        /// <summary>
        /// Cancels each of the four reserved automatic ids, whichever of them is currently
        /// scheduled.
        /// </summary>
        private static void CancelAutoNotifications()
        {
            LocalNotificationCenter.Current.Cancel(NotificationsPreferences.DaySleepStartNotification_Id);
            LocalNotificationCenter.Current.Cancel(NotificationsPreferences.DaySleepEndNotification_Id);
            LocalNotificationCenter.Current.Cancel(NotificationsPreferences.NightSleepStartNotification_Id);
            LocalNotificationCenter.Current.Cancel(NotificationsPreferences.NightSleepEndNotification_Id);
        }

        /// <summary>
        /// Persists the new value before returning it, so the next call continues from it. Example:
        /// with the counter at 9 and the day sleep start id at 10, newId becomes 10, is bumped to
        /// 11, and 11 is stored. The reserved ids are checked one after another in the order shown.
        /// </summary>
        public static int GetNextNotificationId()
        {
            int newId = NotificationsPreferences.NotificationId + 1;
            if (newId == NotificationsPreferences.DaySleepStartNotification_Id) newId += 1;
            if (newId == NotificationsPreferences.DaySleepEndNotification_Id) newId += 1;
            if (newId == NotificationsPreferences.NightSleepStartNotification_Id) newId += 1;
            if (newId == NotificationsPreferences.NightSleepEndNotification_Id) newId += 1;
            NotificationsPreferences.NotificationId = newId;
            return newId;
        }

        public async Task CreateAutoNotificationImplementationAsync(
            DateTime sleepStartOrEnd,
            string description,
            string intervalString,
            int id)
        {
            // A blank interval string returns before anything is cancelled, so existing automatic
            // reminders stay scheduled.
            if (string.IsNullOrWhiteSpace(intervalString))
                return;

            // Cancellation happens before the interval is parsed. A zero or negative interval, or
            // a time already past, therefore still clears the earlier reminders without adding a
            // new one.
            CancelAutoNotifications();

            var interval = TimeSpanHelper.FromString(intervalString);
            if (interval.IsGreatThanZero())
            {
                // Example: a sleep ending at 14:00 with a 90-minute interval gives 15:30. If it is
                // already 16:00, nothing is scheduled.
                var notifyTime = sleepStartOrEnd.Add(interval);
                if (notifyTime > NodaTimeHelper.Now)
                {
                    var request = new NotificationsBuilder()
                        .Description(description)
                        .RepeatType(NotificationRepeat.No)
                        .NotifyTime(notifyTime)
                        .Build();
                    // A failure to show the reminder is logged and not rethrown. The notifications
                    // list page is marked for refresh only when CreateAsync returns without
                    // throwing.
                    try
                    {
                        await CreateAsync(request, id);
                        NavigationHelper.Add("NotificationsListPage",
                            ViewModelBase.NeedRefreshDataKey);
                    }
                    catch (Exception e)
                    {
                        LogService.Current.Error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a sleep or wake reminder from fixed localized texts. It uses the current stored
        /// NotificationId as is, without advancing the counter, and sets Android options the same
        /// way CreateAsync does.
        /// </summary>
        private static void CreateImplementation(DateTime notifyTime, bool forSleep)
        {
            string title = forSleep
                ? LocalizedResources.Notifications_SleepNotification
                : LocalizedResources.Notifications_WakeNotification;
            string message = forSleep
                ? LocalizedResources.NotificationEditor_Sleep
                : LocalizedResources.NotificationEditor_Wake;

            var notification = new NotificationRequest
            {
                Title = title,
                Description = message,
                NotificationId = NotificationsPreferences.NotificationId,
                Schedule =
                {
                    NotifyTime = notifyTime,
                },
            };

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                notification.Android.ChannelId = App.AndroidConfig.AndroidNotificationChannelId;
                notification.Android.IconSmallName = new AndroidIcon("ic_notification");
                notification.Android.Priority = AndroidPriority.High;
            }

            LocalNotificationCenter.Current.Show(notification);
        }
    }
}
