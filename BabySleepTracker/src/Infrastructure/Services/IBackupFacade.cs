namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Restores the database from a copy and keeps the copies made around a sync.
/// </summary>
public interface IBackupFacade
{
    /// <summary>
    /// Writes the bytes over the database file and refreshes caches, pages and purchases.
    /// </summary>
    Task LoadAsync(byte[] dbBytes);

    /// <summary>
    /// Saves a copy into the in-sync folder, dropping copies older than a week.
    /// </summary>
    Task SaveInSyncBackupAsync();

    /// <summary>
    /// Saves a copy into the before-sync folder.
    /// </summary>
    Task SaveBeforeSyncBackupAsync();
}
