/*
 * Restores and writes database backups. LoadAsync overwrites the tracker database file with the
 * given bytes, then marks pages for refresh and drops the static repository caches so they reload
 * from the new file. It then re-sends the child-selection message, trims stats settings on the
 * RuStore build and re-checks billing last. The save methods write the current database as bytes
 * into the in-sync or before-sync backup folder; the in-sync one first deletes older files there.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Services;

/// <inheritdoc cref="IBackupFacade" />
public sealed class BackupFacade : IBackupFacade
{
    private readonly IBillingFacade _billingFacade;
    private readonly IShortReviewStatsRepository _reviewStatsRepository;
    private readonly ISleepStatsRepository _statsRepository;

    /// <summary>
    ///     Ctor.
    /// </summary>
    public BackupFacade(
        IBillingFacade billingFacade,
        IShortReviewStatsRepository shortReviewStatsRepository,
        ISleepStatsRepository sleepStatsRepository)
    {
        _billingFacade = billingFacade;
        _reviewStatsRepository = shortReviewStatsRepository;
        _statsRepository = sleepStatsRepository;
    }

    /// <inheritdoc cref="IBackupFacade.LoadAsync" />
    public async Task LoadAsync(byte[] dbBytes)
    {
        // The file is replaced whole, so pages and caches built from the old file are stale until
        // the steps below run.
        await File.WriteAllBytesAsync(SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName), dbBytes);
        ToastHelper.ShowSuccess(LocalizedResources.Backup_Success_LoadCopy);

        NavigationHelper.Add("SleepListPage", ViewModelBase.NeedRefreshDataKey);
        NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
        NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
        NavigationHelper.Add("ChildrenListPage", ViewModelBase.NeedRefreshDataKey);
        NavigationHelper.Add("NotificationsListPage", ViewModelBase.NeedRefreshDataKey);
        NavigationHelper.Add("NormsListPage", ViewModelBase.NeedRefreshDataKey);
        // Nulling the static caches makes the next read go back to the restored database instead
        // of returning rows from the replaced one.
        PlaceRepository.Cache = null;
        TagRepository.Cache = null;
        EventCategoryRepository.Cache = null;
        SleepStatsRepository.Cache = null;
        EventStatsRepository.Cache = null;
        ChildrenRepository.Cache = null;
        NoteRepository.DayStatusesCache = null;
        EventAggregator.SendMessage(new ChildSelectionFromListMessage());

        if (AppFeatures.IsRuStore)
        {
            var settings = InitialDataHelper.CreateCommonShortReviewSettings();
            var types = settings.Select(x => x.Type).ToArray();
            // Deletes short-review stats rows whose TypeNew is not among the common default types,
            // so a restored row with a type missing from those defaults is removed; the sleep-list
            // settings below get the same filter.
            _reviewStatsRepository.Delete(x => !Enumerable.Contains(types, x.TypeNew), true);

            var sleepSettings = InitialDataHelper.CreateCommonSleepListSettings();
            var sleepTypes = sleepSettings.Select(x => x.Type).ToArray();
            _statsRepository.Delete(x => !Enumerable.Contains(sleepTypes, x.TypeNew), true);
        }

        await CheckBillingAsync();
    }

    /// <inheritdoc cref="IBackupFacade.SaveInSyncBackupAsync" />
    public async Task SaveInSyncBackupAsync()
    {
        var backups = FileSystemHelper
            .GetFiles(Folders.InSyncBackups)
            .Where(x =>
            {
                var f = new FileInfo(x);
                var span = NodaTimeHelper.Now - f.CreationTime;
                // TimeSpan.Days counts whole days only, so a file 7 days and 23 hours old is kept
                // and deletion starts at 8 full days.
                return span.Days > 7;
            })
            .Select(x => x);
        foreach (var file in backups)
        {
            FileSystemHelper.DeleteFile(file);
        }

        await BackupHelper.SaveDbAsBytesAsync(Folders.InSyncBackups, FileSystemHelper.BackupFileName);
    }

    /// <inheritdoc cref="IBackupFacade.SaveBeforeSyncBackupAsync" />
    public Task SaveBeforeSyncBackupAsync()
    {
        return BackupHelper.SaveDbAsBytesAsync(Folders.BeforeSyncBackups, FileSystemHelper.BackupFileName);
    }

    private async Task CheckBillingAsync()
    {
        if (!App.IsDebug)
        {
            // Outside debug builds, the billing facade's Delete runs first on a thread-pool
            // thread.
            await Task.Run(() => _billingFacade.Delete());
        }

        // A restore is offered only outside debug, with billing enabled and a connection;
        // declining it, or any other case, sets NeedCheckPurchases instead.
        if (!App.IsDebug && AppFeatures.WithBilling && NetworkHelper.HasConnection)
        {
            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Billing_MakeRestore))
            {
                await _billingFacade.RestoreAsync();
            }
            else
            {
                BillingPreferences.NeedCheckPurchases = true;
            }
        }
        else
        {
            BillingPreferences.NeedCheckPurchases = true;
        }

        // Runs in every branch, after the restore or the flag.
        _billingFacade.UpdateBillingSettings();
    }
}
