/*
 * Removes a sleep tag by its id.
 */
namespace BabySleepTracker.Infrastructure.Services;

public interface ISleepTagService
{
    void RemoveTag(int tagId);
}
