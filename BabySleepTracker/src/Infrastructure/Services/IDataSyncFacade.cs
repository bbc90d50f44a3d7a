namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Single entry point for syncing the local data of a link with the server.
/// </summary>
public interface IDataSyncFacade
{
    /// <summary>
    /// Refreshes the entries of the given keys, then downloads and uploads what the server says.
    /// </summary>
    Task SyncAsync(string linkId, IReadOnlyList<string> keysForSync);

    /// <summary>
    /// First sync after login: the user chooses whether the cloud or the device wins.
    /// </summary>
    Task SyncWithConfirmationAsync(string linkId);

    /// <summary>
    /// Downloads every key the server holds; false when the check fails or there are none.
    /// </summary>
    Task<bool> ForceDownloadAsync(string linkId, bool withLocalCleanup = false);

    bool HasAnyLocalData();

    /// <summary>
    /// The JSON of the data group a key names.
    /// </summary>
    string GetLocalDataJson(string key);
}
