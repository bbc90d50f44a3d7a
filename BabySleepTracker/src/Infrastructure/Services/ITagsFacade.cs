namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Removes a tag from every sleep and then the tag itself.
/// </summary>
public interface ITagsFacade
{
    void RemoveTag(string syncId);
}
