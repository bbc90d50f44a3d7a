/*
 * Applies one synced entry to the local store for three record kinds: event stats, short-review
 * stats and sleep places. Each method deserializes the entry's JSON into an API array and picks
 * one of two paths. If every item passes IsValid, it reconciles against local rows keyed by the
 * SyncId string: new keys are inserted, changed ones are updated while keeping the local DbId, and
 * local keys missing from the payload are deleted. Otherwise it calls the parameterless Delete and
 * writes every item with InsertOrReplaceRaw. Both stats kinds go through StatsConversion before
 * being written; places do not.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Models.Db.StatsSettings;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Api.Stats;
using BabySleepTracker.Models.Dto.DataSync;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Services;

public sealed partial class DataSyncFacade : IDataSyncFacade
{
    private void UpdateLocalEventStats(DataSyncDto entry)
    {
        // The null-forgiving operator only silences the compiler, so a null deserialization result
        // would throw at the All call below.
        var eventStats = entry.JsonData.Deserialize<EventsStatsApi[]>()!;
        // All returns true for an empty array, so an empty payload takes this path, and every
        // local row is then deleted as absent.
        if (eventStats.All(x => x.IsValid())) // API only
        {
            // Both sides are keyed by the SyncId string, so a payload item and a local row match
            // only when their SyncIds render the same text.
            var apiDict = eventStats.ToSafeDictionary(x => x.SyncId!.ToString(), x => x);
            var localDict = _eventStatsRepository
                .AllRaw()
                .Select(x => x.ToApi())
                .ToSafeDictionary(x => x.SyncId!.ToString(), x => x);

            var toBeUpdated = new List<EventsStatsApi>();
            var toBeInserted = new List<EventsStatsApi>();
            foreach (var (key, stat) in apiDict)
            {
                if (localDict.TryGetValue(key, out var localEntry))
                {
                    // Rows that IsSimilar reports as matching are skipped, so unchanged data
                    // causes no write.
                    if (!localEntry.IsSimilar(stat))
                    {
                        // The payload item replaces the local one, but the local DbId is copied in
                        // so UpdateRaw targets the existing row. For example, a local row with
                        // DbId 5 stays at DbId 5 after the update.
                        var dbId = localEntry.DbId; 
                        localEntry = stat with { DbId = dbId };
                        toBeUpdated.Add(localEntry);
                    }
                }
                else
                {
                    toBeInserted.Add(stat);
                }
            }

            // Issues one Delete per local key absent from the payload, before any insert or update
            // runs.
            foreach (var (key, _) in localDict.Where(x => apiDict.ContainsKey(x.Key) == false))
                _eventStatsRepository.Delete(x => x.SyncId == key);

            // The conversion runs on the lists before ToDb, so the stored values are the converted
            // ones.
            StatsConversion(toBeInserted, StatsConverter.EventStatsConvert);
            _eventStatsRepository.AddRaw(toBeInserted.Select(x => x.ToDb()));

            StatsConversion(toBeUpdated, StatsConverter.EventStatsConvert);
            _eventStatsRepository.UpdateRaw(toBeUpdated.Select(x => x.ToDb()));
        }
        else // local DB
        {
            // This path does no diffing: after the parameterless Delete, every payload item is
            // written, whether or not it changed.
            _eventStatsRepository.Delete();
            StatsConversion(eventStats, StatsConverter.EventStatsConvert);
            _eventStatsRepository.InsertOrReplaceRaw(eventStats.Select(x => x.ToDb()));
        }
    }

    private void UpdateLocalShortReviewStats(DataSyncDto entry)
    {
        var srStats = entry.JsonData.Deserialize<ShortReviewStatsApi[]>()!;
        // Same split as for event stats: the reconcile path runs only when every item is valid.
        if (srStats.All(x => x.IsValid())) // API only
        {
            var apiDict = srStats.ToSafeDictionary(x => x.SyncId!.ToString(), x => x);
            var localDict = _shortReviewStatsRepository
                .AllRaw()
                .Select(x => x.ToApi())
                .ToSafeDictionary(x => x.SyncId!.ToString(), x => x);

            var toBeUpdated = new List<ShortReviewStatsApi>();
            var toBeInserted = new List<ShortReviewStatsApi>();
            foreach (var (key, stat) in apiDict)
            {
                if (localDict.TryGetValue(key, out var localEntry))
                {
                    // The update keeps the local DbId, as for event stats.
                    if (!localEntry.IsSimilar(stat))
                    {
                        var dbId = localEntry.DbId; 
                        localEntry = stat with { DbId = dbId };
                        toBeUpdated.Add(localEntry);
                    }
                }
                else
                {
                    toBeInserted.Add(stat);
                }
            }

            // Local short-review rows whose SyncId is missing from the payload are removed one key
            // at a time.
            foreach (var (key, _) in localDict.Where(x => apiDict.ContainsKey(x.Key) == false))
                _shortReviewStatsRepository.Delete(x => x.SyncId == key);

            StatsConversion(toBeInserted, StatsConverter.ShortReviewStatsConvert);
            _shortReviewStatsRepository.AddRaw(toBeInserted.Select(x => x.ToDb()));

            StatsConversion(toBeUpdated, StatsConverter.ShortReviewStatsConvert);
            _shortReviewStatsRepository.UpdateRaw(toBeUpdated.Select(x => x.ToDb()));
        }
        else // local DB
        {
            _shortReviewStatsRepository.Delete();
            // Conversion runs in place on the deserialized array before it is written.
            StatsConversion(srStats, StatsConverter.ShortReviewStatsConvert);
            _shortReviewStatsRepository.InsertOrReplaceRaw(srStats.Select(x => x.ToDb()));
        }
    }

    private void UpdateLocalPlaces(DataSyncDto entry)
    {
        var places = entry.JsonData.Deserialize<SleepPlaceApi[]>()!;
        if (places.All(x => x.IsValid())) // API only
        {
            var apiDict = places.ToSafeDictionary(x => x.SyncId!.ToString(), x => x);
            var localDict = _placeRepository
                .AllRaw()
                .Select(x => x.ToApi())
                .ToSafeDictionary(x => x.SyncId!.ToString(), x => x);

            var toBeUpdated = new List<SleepPlaceApi>();
            var toBeInserted = new List<SleepPlaceApi>();
            foreach (var (key, stat) in apiDict)
            {
                if (localDict.TryGetValue(key, out var localEntry))
                {
                    // Places use the same IsSimilar check to skip unchanged rows.
                    if (!localEntry.IsSimilar(stat))
                    {
                        var dbId = localEntry.DbId; 
                        localEntry = stat with { DbId = dbId };
                        toBeUpdated.Add(localEntry);
                    }
                }
                else
                {
                    toBeInserted.Add(stat);
                }
            }

            foreach (var (key, _) in localDict.Where(x => apiDict.ContainsKey(x.Key) == false))
                _placeRepository.Delete(x => x.SyncId == key);

            // Places are stored exactly as received, with no StatsConversion step.
            _placeRepository.AddRaw(toBeInserted.Select(x => x.ToDb()));
            _placeRepository.UpdateRaw(toBeUpdated.Select(x => x.ToDb()));
        }
        else // local DB
        {
            // Fallback for a payload with any item failing IsValid: clear, then insert or replace
            // all places.
            _placeRepository.Delete();
            _placeRepository.InsertOrReplaceRaw(places.Select(x => x.ToDb()));
        }
    }
}
