/*
 * Applies a synced JSON payload of sleep tags, day notes or sleep norms to the matching local
 * repository. Each method deserializes the entry into an API array. If every item has a sync id,
 * it diffs the payload against local rows keyed by sync id: unseen ids are created, changed ones
 * are updated on the existing local row, and local ids missing from the payload are deleted.
 * Otherwise the local table is wiped and refilled from the payload. The notes path also clears a
 * static day-status cache.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Models.Api.Norms;
using BabySleepTracker.Models.Api.Notes;
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.DataSync;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed partial class DataSyncFacade : IDataSyncFacade
    {
        /// <summary>
        /// Brings local sleep tags in line with the tag list carried by a sync entry.
        /// </summary>
        private void UpdateLocalTags(DataSyncDto entry)
        {
            var newSleepTagApi = entry.JsonData.Deserialize<SleepTagApi[]>();
            // All is true for an empty array, so an empty payload takes the diff path with an
            // empty apiDict and deletes every local tag. One item without a sync id sends the
            // whole payload to the wipe-and-replace branch instead.
            if (newSleepTagApi.All(x => x.SyncId is not null))
            {
                var apiDict = newSleepTagApi.ToSafeDictionary(
                    x => x.SyncId!,
                    x => x
                );

                // Local rows are converted to the API shape, so IsSimilar compares like with like
                // and both dictionaries use the same sync-id key.
                var dbDict = _tagRepository.AllRaw()
                    .Select(x => x.ToApi())
                    .ToSafeDictionary(
                        x => x.SyncId!,
                        x => x
                    );

                var forUpdate = new List<SleepTagApi>();
                var forCreate = new List<SleepTagApi>();

                foreach (var (key, value) in apiDict)
                {
                    if (dbDict.TryGetValue(key, out var result))
                    {
                        if (!result.IsSimilar(value))
                        {
                            // The payload's fields win, but the local DbId is kept so UpdateRaw
                            // targets the existing row. For example, if local tag A has DbId 7 and
                            // differs from incoming A, the update record is incoming A with DbId
                            // 7.
                            result = value with { DbId = result.DbId };
                            forUpdate.Add(result);
                        }
                    }
                    else
                    {
                        forCreate.Add(value);
                    }
                }

                var forDelete = dbDict
                    .Where(x => !apiDict.ContainsKey(x.Key));
                
                foreach (var (key, value) in forDelete)
                {
                    // This deletes by sync id, not DbId, so every local row carrying that sync id
                    // is removed.
                    _tagRepository.Delete(x => x.SyncId == key);
                }

                // Deletes run before adds and updates, so only rows still present in the payload
                // remain alongside the new ones.
                _tagRepository.AddRaw(forCreate.Select(x => x.ToDb()));
                _tagRepository.UpdateRaw(forUpdate.Select(x => x.ToDb()));
            }
            else
            {
                // The parameterless Delete empties the table before the payload is written back in
                // full.
                _tagRepository.Delete();
                _tagRepository.InsertOrReplaceRaw(newSleepTagApi.Select(x => x.ToDb()));
            }
        }

        /// <summary>
        /// Day-note counterpart of the tag sync. It uses the same diff-or-replace split and ends
        /// with a cache reset.
        /// </summary>
        private void UpdateLocalNotes(DataSyncDto entry)
        {
            var newDayNotesApi = entry.JsonData.Deserialize<DayNoteApi[]>();
            if (newDayNotesApi.All(x => x.SyncId is not null))
            {
                var apiDict = newDayNotesApi.ToSafeDictionary(
                    x => x.SyncId!,
                    x => x
                );

                var dbDict = _dayNoteRepository.AllRaw()
                    .Select(x => x.ToApi())
                    .ToSafeDictionary(
                        x => x.SyncId!,
                        x => x
                    );

                var forUpdate = new List<DayNoteApi>();
                var forCreate = new List<DayNoteApi>();

                foreach (var (key, value) in apiDict)
                {
                    if (dbDict.TryGetValue(key, out var result))
                    {
                        if (!result.IsSimilar(value))
                        {
                            result = value with { DbId = result.DbId };
                            forUpdate.Add(result);
                        }
                    }
                    else
                    {
                        forCreate.Add(value);
                    }
                }

                var forDelete = dbDict
                    .Where(x => !apiDict.ContainsKey(x.Key));
                
                foreach (var (key, value) in forDelete)
                {
                    _dayNoteRepository.Delete(x => x.SyncId == key);
                }

                _dayNoteRepository.AddRaw(forCreate.Select(x => x.ToDb()));
                _dayNoteRepository.UpdateRaw(forUpdate.Select(x => x.ToDb()));
            }
            else
            {
                _dayNoteRepository.Delete();
                // Unlike tags and norms, the replace branch here converts to DTOs and goes through
                // Add rather than a raw insert.
                _dayNoteRepository.Add(newDayNotesApi.Select(x => x.ToDb()).Select(x => x.ToDto()));
            }
            // This runs after either branch, so the static cache no longer holds statuses computed
            // from notes before this sync.
            NoteRepository.DayStatusesCache = null;
        }

        /// <summary>
        /// Norm counterpart of the tag sync. It differs only in also keeping the local IsEnabled
        /// flag on update.
        /// </summary>
        private void UpdateLocalNorms(DataSyncDto entry)
        {
            var newSleepNormApi = entry.JsonData.Deserialize<NormApi[]>();
            if (newSleepNormApi.All(x => x.SyncId is not null))
            {
                var apiDict = newSleepNormApi.ToSafeDictionary(
                    x => x.SyncId!,
                    x => x
                );

                var dbDict = _sleepNormRepository.AllRaw()
                    .Select(x => x.ToApi())
                    .ToSafeDictionary(
                        x => x.SyncId!,
                        x => x
                    );

                var forUpdate = new List<NormApi>();
                var forCreate = new List<NormApi>();

                foreach (var (key, value) in apiDict)
                {
                    if (dbDict.TryGetValue(key, out var result))
                    {
                        if (!result.IsSimilar(value))
                        {
                            // The local IsEnabled value survives the update; every other field
                            // comes from the payload.
                            result = value with { DbId = result.DbId, IsEnabled = result.IsEnabled };
                            forUpdate.Add(result);
                        }
                    }
                    else
                    {
                        forCreate.Add(value);
                    }
                }

                var forDelete = dbDict
                    .Where(x => !apiDict.ContainsKey(x.Key));
                
                foreach (var (key, value) in forDelete)
                {
                    _sleepNormRepository.Delete(x => x.SyncId == key);
                }

                _sleepNormRepository.AddRaw(forCreate.Select(x => x.ToDb()));
                _sleepNormRepository.UpdateRaw(forUpdate.Select(x => x.ToDb()));
            }
            else
            {
                _sleepNormRepository.Delete();
                // As with tags, the table is emptied and refilled from the payload when any
                // incoming norm lacks a sync id.
                _sleepNormRepository.InsertOrReplaceRaw(newSleepNormApi.Select(x => x.ToDb()));
            }
        }
    }
}
