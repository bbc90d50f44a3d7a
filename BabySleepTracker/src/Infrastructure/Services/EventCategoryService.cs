/*
 * Creates and removes event categories, keeping events, categories and per-category statistics
 * settings together across three repositories. Creating places a new category after the highest
 * Order found among the stats settings, saves it, then adds its settings at that same position.
 * Removing deletes the category's events, the category and its settings, all matched by sync id.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Services;

public class EventCategoryService : IEventCategoryService
{
    private readonly IEventRepository _eventRepository;
    private readonly IEventCategoryRepository _eventCategoryRepository;
    private readonly IEventStatsRepository _eventStatsData;

    public EventCategoryService(IEventRepository eventRepository, IEventCategoryRepository eventCategoryRepository, IEventStatsRepository eventStatsData)
    {
        _eventRepository = eventRepository;
        _eventCategoryRepository = eventCategoryRepository;
        _eventStatsData = eventStatsData;
    }

    public void CreateEventCategory(EventCategoryDto? category)
    {
        if (category == null)
            return;

        var stats = _eventStatsData.All();
        // With no stats settings the index starts at -1, so the first new category gets Order 0;
        // with orders 0 to 3 present it gets 4.
        var lastIndex = stats.Any() ? stats.Max(x => x.Order) : -1;

        // A DbId of 0 marks a category not yet stored; only such a category has its Order
        // reassigned.
        var isNew = category.DbId == 0;
        if (isNew)
        {
            category.Order = lastIndex + 1;
        }

        _eventCategoryRepository.AddOrUpdate(category);
        
        // Only a new category gets its statistics settings, at lastIndex + 1; an existing one keeps
        // its own.
        if (!isNew)
            return;

        var settings = new List<EventStatsDto>(6);
        settings.AddRange(EventsFactory.CreateSettingsForCategory(category.SyncId, lastIndex + 1));

        _eventStatsData.AddOrUpdate(settings);
    }

    public void RemoveEventCategory(string categorySyncId)
    {
        // An unknown sync id leaves all three repositories untouched.
        var oldCategory = _eventCategoryRepository.Find(x => x.SyncId == categorySyncId);

        if (oldCategory != null)
        {
            _eventRepository.Delete(x => x.CategoryIdForSync == categorySyncId);
            _eventCategoryRepository.Delete(x => x.SyncId == categorySyncId);
            _eventStatsData.Delete(x => x.EventCategoryIdForSync == categorySyncId);
        }
    }
}
