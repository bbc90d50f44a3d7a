/*
 * Adds, updates and removes a child's sleeps and keeps notifications and sync state in step. Each
 * method writes through the sleep repository first. Update and remove then queue the affected
 * month's sleeps key with both SyncKeysHelper and MigrationDataKeysHelper. In a paid build with
 * notifications enabled and permission granted, the cached child's regular-sleep notifications are
 * then processed again.
 */
using System.Threading.Tasks;
using BabySleepTracker.Features.Notifications.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class SleepFacade : ISleepFacade
    {
        private readonly ISleepRepository _sleepRepository;
        private readonly INotificationsFacade _notificationsFacade;

        public async Task AddSleepAsync(SleepDto sleep, INotificationsPermission permission = null)
        {
            _sleepRepository.AddOrUpdate(sleep, true);

            if (AppFeatures.WithNotifications && AppFeatures.IsPaidVersion)
            {
                if (await PermissionHelper.CheckNotificationsAsync(permission))
                {
                    await _notificationsFacade.ProcessRegularSleepAsync(ChildrenRepository.Cache.SyncId);
                }
            }
        }

        public async Task UpdateSleepAsync(SleepDto sleep, INotificationsPermission permission = null)
        {
            // Read before saving, because its start and notifications are needed afterwards; it is
            // used without a null check, so sleep.DbId must name a stored sleep.
            var original = _sleepRepository.Find(sleep.DbId);

            // The edited sleep is saved without notifications; the original's notifications are
            // cancelled below.
            sleep.Notifications.Clear();

            _sleepRepository.AddOrUpdate(sleep, true);

            // When DateHelper.IsLessOrEqualsByYearAndMonth returns false for the new and original
            // start, the original month's key is also queued so that month is sent and exported
            // again.
            if (!DateHelper.IsLessOrEqualsByYearAndMonth(sleep.Start, original.Start))
            {
                var key = DataSyncKeys.GetSleepsKey(original.Start);

                SyncKeysHelper.AddKey(key);
                MigrationDataKeysHelper.AddKey(key);
            }

            if (AppFeatures.WithNotifications && AppFeatures.IsPaidVersion)
            {
                if (await PermissionHelper.CheckNotificationsAsync(null))
                {
                    // The old notifications are cancelled before new ones are processed.
                    NotificationConditionsHelper.CancelNotifications(original.Notifications);
                    await _notificationsFacade.ProcessRegularSleepAsync(ChildrenRepository.Cache.SyncId);
                }
            }
        }

        public async Task RemoveSleepAsync(SleepDto sleep, INotificationsPermission permission = null)
        {
            if (sleep == null)
            {
                return;
            }

            _sleepRepository.Delete(sleep.DbId, true);

            {
                // The deleted sleep's month is always queued, because that month's sleeps have
                // changed.
                var key = DataSyncKeys.GetSleepsKey(sleep.Start);

                SyncKeysHelper.AddKey(key);
                MigrationDataKeysHelper.AddKey(key);
            }

            if (AppFeatures.WithNotifications && AppFeatures.IsPaidVersion)
            {
                if (await PermissionHelper.CheckNotificationsAsync(null))
                {
                    NotificationConditionsHelper.CancelNotifications(sleep.Notifications);
                    await _notificationsFacade.ProcessRegularSleepAsync(ChildrenRepository.Cache.SyncId);
                }
            }
        }

        public SleepFacade(ISleepRepository sleepRepository, INotificationsFacade notificationsFacade)
        {
            _sleepRepository = sleepRepository;
            _notificationsFacade = notificationsFacade;
        }
    }
}
