/*
 * A WorkManager worker that, at most once per day, copies the tracker database into Downloads when
 * auto backup is enabled. The copy runs on a thread-pool task that DoWork doesn't wait for.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Work;
using BabySleepTracker.Const;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Droid.PlatformServices;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using JetBrains.Annotations;

namespace BabySleepTracker.Droid.Infrastructure.Workers
{
    public sealed class LocalBackupWorker : Worker
    {
        /// <summary>
        /// Runtime constructor for wrapping an existing Java instance.
        /// </summary>
        public LocalBackupWorker(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public LocalBackupWorker([NotNull] Context context, [NotNull] WorkerParameters workerParams)
            : base(context, workerParams)
        {
        }

        public override Result DoWork()
        {
            // Comparing against the stored date limits the backup to one per calendar day.
            if (BackupSettings.BackupSettings_IsAutoBackupEnabled && NodaTimeHelper.Today != BackupSettings.BackupSettings_LastAutoBackupDate)
            {
                Task.Run(async () =>
                {
                    // Without write permission, nothing is saved and the date isn't updated, so a
                    // later run tries again.
                    if (await PermissionHelper.CheckAndRequestWriteStorageAsync())
                    {
                        var bytes = await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName);

                        await new DroidDependencyService().SaveToDownloadsAsync(bytes, FileSystemHelper.BackupFileName);

                        // The date is recorded only after the save completes.
                        BackupSettings.BackupSettings_LastAutoBackupDate = NodaTimeHelper.Today;
                    }
                });
            }

            // Returned as soon as the task starts, whatever the backup later does.
            return Result.InvokeSuccess();
        }
    }
}
