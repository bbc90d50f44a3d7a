using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Adds and removes an event category together with its events and statistics settings.
/// </summary>
public interface IEventCategoryService
{
    void CreateEventCategory(EventCategoryDto? category);

    void RemoveEventCategory(string categorySyncId);
}
