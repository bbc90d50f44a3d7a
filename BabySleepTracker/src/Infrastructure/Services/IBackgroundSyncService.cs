namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Syncs the pending keys with the server without asking the user.
/// </summary>
public interface IBackgroundSyncService
{
    /// <summary>
    /// Does nothing unless the build is paid, a first sync has run and a token is stored.
    /// </summary>
    Task SyncAsync();
}
