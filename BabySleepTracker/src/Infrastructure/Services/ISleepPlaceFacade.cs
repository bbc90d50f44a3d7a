namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Removes sleep places and gives the place a new sleep starts with.
/// </summary>
public interface ISleepPlaceFacade
{
    void RemovePlace(string syncId, string header);

    /// <summary>
    /// Empty when places are off or the default is "empty".
    /// </summary>
    string GetDefaultSleepPlace();
}
