/*
 * Runs one background sync pass. It returns early in the free version, before the first sync has
 * fired, or when no token key is stored. Otherwise it resolves the data-sync facade and fetches a
 * link id; if the link id is non-blank, it syncs the pending keys and then clears them.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;

namespace BabySleepTracker.Infrastructure.Services;

/// <inheritdoc cref="IBackgroundSyncService" />
public sealed class BackgroundSyncService : IBackgroundSyncService
{
    /// <inheritdoc cref="IBackgroundSyncService.SyncAsync" />
    public async Task SyncAsync()
    {
        if (AppFeatures.IsFreeVersion)
        {
            return;
        }

        if (!SyncPreferences.Sync_IsFirstSyncFired)
        {
            return;
        }

        var hasKey = await SecureStorageFacade.HasKey("TokenKey");
        if (!hasKey)
        {
            return;
        }

        var facade = DependencyContainer.Current.Resolve<IDataSyncFacade>();
        if (facade is not null)
        {
            var linkId = await RestConstHelper.GetLinkIdAsync();
            if (!string.IsNullOrWhiteSpace(linkId))
            {
                LogService.Current.InfoManual("sync start", "BackgroundSyncService.SyncAsync()");
                var keys = SyncKeysHelper.GetKeys();
                await facade.SyncAsync(linkId, keys);
                // Keys are cleared only after the facade call completes, so if the sync throws
                // they stay for the next pass.
                SyncKeysHelper.Clear();
                LogService.Current.InfoManual("sync completed", "BackgroundSyncService.SyncAsync()");
            }
        }
    }
}
