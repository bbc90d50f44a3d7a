/*
 * Reconciles the local children, event category and sleep stats tables with a server payload
 * carried as JSON in a DataSyncDto. Each method deserializes the array. When every item has a
 * SyncId, it diffs by SyncId against local rows read raw and converted to the API shape. Differing
 * matches take the server values but keep the local DbId, unknown items are added, and local rows
 * missing from the payload are deleted. Otherwise the whole table is cleared and refilled from the
 * payload.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Models.Api.Children;
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Api.Stats;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.DataSync;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed partial class DataSyncFacade : IDataSyncFacade
    {
        private void UpdateLocalChildren(DataSyncDto entry)
        {
            var data = JsonHelper.Deserialize<ChildApi[]>(entry.JsonData);
            // A key is needed for every item to diff, so one null SyncId in the payload sends the
            // whole array down the clear-and-reinsert branch instead.
            if (data.All(x => x.SyncId != null))
            {
                var apiDict = data.ToSafeDictionary(x => x.SyncId!, x => x);
                // Local rows are converted to ChildApi so IsSimilar compares records of the same
                // shape as the server data.
                var dbDictionary = _childrenRepository.AllRaw().Select(ChildConverter.ToApi)
                    .ToSafeDictionary(x => x.SyncId!, x => x);

                var toUpdateList = new List<ChildApi>();
                var toAddList = new List<ChildApi>();
                foreach (var (key, serverChild) in apiDict)
                {
                    if (dbDictionary.TryGetValue(key, out var localChild))
                    {
                        if (!localChild.IsSimilar(serverChild))
                        {
                            // The server record wins, but the local DbId is copied over so
                            // UpdateRaw addresses the row that already exists.
                            localChild = serverChild with
                            {
                                DbId = localChild.DbId,
                            };
                            toUpdateList.Add(localChild);
                        }
                    }
                    else
                        toAddList.Add(serverChild);
                }

                // For example, payload keys {A, B} against local keys {B, C}: A is added, B is
                // updated only if not similar, and C is deleted here.
                foreach (var (key, localChild) in dbDictionary.Where(x => apiDict.ContainsKey(x.Key) == false))
                {
                    _childrenRepository.Delete(x => x.SyncId == key, false);
                }

                // Deletes run before these writes, and each list is converted to the database
                // shape just before it is written.
                _childrenRepository.AddRaw(toAddList.Select(ChildConverter.ToDb));
                _childrenRepository.UpdateRaw(toUpdateList.Select(ChildConverter.ToDb));
            }
            else
            {
                // In this branch items without a SyncId are kept and written too, after every
                // existing row has been removed.
                _childrenRepository.Delete(false);
                _childrenRepository.InsertOrReplaceRaw(data.Select(ChildConverter.ToDb));
            }
            // Reset after either branch, so the next read of children does not return the rows
            // held before this sync.
            ChildrenRepository.Cache = null;
        }
        /// <summary>
        /// Same reconciliation as for children, applied to event categories; the raw writes run no
        /// hooks, so the category cache is reset here.
        /// </summary>
        private void UpdateLocalEventCategories(DataSyncDto entry)
        {
            var data = JsonHelper.Deserialize<EventCategoryApi[]>(entry.JsonData);
            if (data.All(x => x.SyncId != null))
            {
                var apiDict = data.ToSafeDictionary(x => x.SyncId!, x => x);
                var dbDictionary = _eventCategoryRepository.AllRaw().Select(EventCategoryConverter.ToApi)
                    .ToSafeDictionary(x => x.SyncId!, x => x);

                var toUpdateList = new List<EventCategoryApi>();
                var toAddList = new List<EventCategoryApi>();
                // The loop variable keeps the name serverChild but holds an EventCategoryApi;
                // matching, updating and adding follow the children method step for step.
                foreach (var (key, serverChild) in apiDict)
                {
                    if (dbDictionary.TryGetValue(key, out var localChild))
                    {
                        if (!localChild.IsSimilar(serverChild))
                        {
                            localChild = serverChild with
                            {
                                DbId = localChild.DbId,
                            };
                            toUpdateList.Add(localChild);
                        }
                    }
                    else
                        toAddList.Add(serverChild);
                }

                foreach (var (key, localChild) in dbDictionary.Where(x => apiDict.ContainsKey(x.Key) == false))
                {
                    // Each local category whose SyncId is absent from the payload is deleted by
                    // its own Delete call.
                    _eventCategoryRepository.Delete(x => x.SyncId == key, false);
                }

                _eventCategoryRepository.AddRaw(toAddList.Select(EventCategoryConverter.ToDb));
                _eventCategoryRepository.UpdateRaw(toUpdateList.Select(EventCategoryConverter.ToDb));
            }
            else
            {
                _eventCategoryRepository.Delete(false);
                // Clears all categories and inserts the payload as given, including items whose
                // SyncId is null.
                _eventCategoryRepository.InsertOrReplaceRaw(data.Select(EventCategoryConverter.ToDb));
            }

            EventCategoryRepository.Cache = null;
        }
        /// <summary>
        /// Follows the same diff as children, but runs StatsConversion on each batch before writing
        /// and resets no cache afterwards.
        /// </summary>
        private void UpdateLocalSleepStats(DataSyncDto entry)
        {
            var data = JsonHelper.Deserialize<SleepStatsApi[]>(entry.JsonData);
            if (data.All(x => x.SyncId != null))
            {
                var apiDict = data.ToSafeDictionary(x => x.SyncId!, x => x);
                var dbDictionary = _sleepStatsRepository.AllRaw().Select(StatsConverter.ToApi)
                    .ToSafeDictionary(x => x.SyncId!, x => x);

                var toUpdateList = new List<SleepStatsApi>();
                var toAddList = new List<SleepStatsApi>();
                foreach (var (key, serverChild) in apiDict)
                {
                    if (dbDictionary.TryGetValue(key, out var localChild))
                    {
                        if (!localChild.IsSimilar(serverChild))
                        {
                            localChild = serverChild with
                            {
                                DbId = localChild.DbId,
                            };
                            toUpdateList.Add(localChild);
                        }
                    }
                    else
                        toAddList.Add(serverChild);
                }

                foreach (var (key, localChild) in dbDictionary.Where(x => apiDict.ContainsKey(x.Key) == false))
                {
                    _sleepStatsRepository.Delete(x => x.SyncId == key, false);
                }

                // StatsConversion with SleepListStatsConvert is applied to the added batch before
                // ToDb, and then separately to the updated batch.
                StatsConversion(toAddList, StatsConverter.SleepListStatsConvert);
                _sleepStatsRepository.AddRaw(toAddList.Select(StatsConverter.ToDb));

                StatsConversion(toUpdateList, StatsConverter.SleepListStatsConvert);
                _sleepStatsRepository.UpdateRaw(toUpdateList.Select(StatsConverter.ToDb));
            }
            else
            {
                _sleepStatsRepository.Delete(false);
                // In the fallback branch the conversion runs on the whole deserialized array
                // before every item is inserted.
                StatsConversion(data, StatsConverter.SleepListStatsConvert);

                _sleepStatsRepository.InsertOrReplaceRaw(data.Select(StatsConverter.ToDb));
            }
        }
    }
}
