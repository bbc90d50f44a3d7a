/*
 * Keeps local tracker data and a sync server in step through per-key JSON snapshots stored as
 * DataSyncDto entries. CreateAllSyncEntries and CreateSyncEntry turn each fixed table, and each
 * month that has sleeps or events, into JSON with an MD5 hash, and rewrite an entry only when that
 * hash changes. UploadImplementationAsync sends the stored snapshots for the chosen keys,
 * optionally clearing the server first, then copies the returned timestamps back into those
 * entries. DownloadImplementationAsync saves each server snapshot and passes it to
 * UpdateLocalDataByKey, which sends it by key to a per-table apply method. Upload and download
 * both record the latest server timestamp in SyncPreferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Repositories;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Data.Repositories.DataSync;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Api.Stats;
using BabySleepTracker.Models.Common.Settings;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.DataSync;
using BabySleepTracker.Models.Rest.Sync.Request;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services
{
    /// <summary>
    /// <para>Фасад синхронизации данных</para>
    /// <para>Фасад, проще говоря, реализует единую точку входа для всех операций синхронизации</para>
    /// </summary>
    public sealed partial class DataSyncFacade : IDataSyncFacade
    {
        /// <summary>
        /// Refreshes a snapshot for each fixed key and for each month with sleep or event data.
        /// Every entry that changes in one run gets the same utcTime as its LocalTimestamp. In the
        /// free version nothing is created.
        /// </summary>
        private void CreateAllSyncEntries(DateTime utcTime)
        {
            if (AppFeatures.IsFreeVersion)
            {
                return;
            }

            // это обычные таблицы
            CreateSyncEntry("settings", utcTime);
            CreateSyncEntry("children", utcTime);
            CreateSyncEntry("planning_sleeps", utcTime);
            CreateSyncEntry("sleep_stats", utcTime);
            CreateSyncEntry("event_stats", utcTime);
            CreateSyncEntry("review_stats", utcTime);
            CreateSyncEntry("places", utcTime);
            CreateSyncEntry("tags", utcTime);
            CreateSyncEntry("day_notes", utcTime);
            CreateSyncEntry("norms", utcTime);
            CreateSyncEntry("event_categories", utcTime);

            //создаём ключи для каждых "месяц/год" для:
            //sleep
            var sleepMonths = _sleepRepository.GetMonthsWithData();
            foreach (var monthYear in sleepMonths)
            {
                var key = DataSyncKeys.GetSleepsKey(monthYear);
                CreateSyncEntry(key, utcTime);
            }

            //events
            var eventMonths = _eventRepository.GetMonthsWithData();
            foreach (var monthYear in eventMonths)
            {
                var key = DataSyncKeys.GetEventsKey(monthYear);
                CreateSyncEntry(key, utcTime);
            }
        }

        /// <summary>
        /// Upserts one snapshot. It reuses the entry with the same key or starts a new one, builds
        /// the key's JSON with GetLocalDataJson, hashes it, and saves only when the hash differs
        /// from the stored one.
        /// </summary>
        private void CreateSyncEntry(string key, DateTime utcTime)
        {
            // Blank or whitespace keys are ignored, so no entry is created for them.
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            if (AppFeatures.IsFreeVersion)
            {
                return;
            }

            var entry = _dataSyncRepository.Find(x => x.Key == key);

            if (entry is null)
            {
                entry = new DataSyncDto
                {
                    Key = key
                };
            }

            var jsonData = GetLocalDataJson(key);
            var dataHash = Md5Helper.Create(jsonData);

            // When the hash matches, the content is treated as unchanged, and the entry keeps its
            // JSON and both timestamps.
            if (!string.Equals(entry.Hash, dataHash))
            {
                entry.JsonData = jsonData;
                entry.Hash = dataHash;
                entry.LocalTimestamp = utcTime;
                // ServerTimestamp drops to DateTime.MinValue, so it no longer equals
                // LocalTimestamp until an upload or download writes the server's timestamp into
                // both.
                entry.ServerTimestamp = DateTime.MinValue;

                LogService.Current.Info("AddOrUpdate dataSyncEntry");
                LogService.Current.Info($"Key: {key}; Hash: {dataHash}");

                _dataSyncRepository.AddOrUpdate(entry);
            }
        }

        /// <summary>
        /// Uploads the stored snapshots for uploadKeys under linkId. With withServerCleanup, the
        /// clear request is awaited first, so the upload comes after the clear. Keys that have no
        /// stored entry are skipped because the query returns only existing rows.
        /// </summary>
        private async Task UploadImplementationAsync(string linkId, IReadOnlyList<string> uploadKeys, bool withServerCleanup = false)
        {
            if (withServerCleanup)
            {
                var clearRequest = new ClearRequest
                {
                    LinkId = linkId
                };

                await SyncApi.Current.Clear(clearRequest);
            }

            //подготовим данные по всем ключам
            var uploadItems = (await Task.Run(() =>
                    _dataSyncRepository.All(x => uploadKeys.Contains(x.Key))))
                .Select(x => new UploadRequestItem
                {
                    Key = x.Key,
                    Hash = x.Hash,
                    JsonData = x.JsonData
                })
                .ToArray();

            var uploadRequest = new UploadRequest
            {
                LinkId = linkId,
                Items = uploadItems,
                DbVersion = DependencyContainer.Current.Resolve<DbContextBase>().DbVersion
            };

            var uploadResponse = await SyncApi.Current.UploadToServer(uploadRequest);

            // If the upload fails, it is only logged. Local timestamps stay as they were, so the
            // entries keep their earlier state.
            if (uploadResponse.IsSuccess)
            {
                LogService.Current.Info("Upload status: success");

                await Task.Run(() =>
                {
                    DateTime maxDate = DateTime.MinValue;

                    //обновим локальные данные в БД
                    foreach (var uploadItem in uploadResponse.Content.Items)
                    {
                        // Response items whose key has no local entry are ignored and do not count
                        // toward maxDate.
                        var dataSyncDto = _dataSyncRepository.Find(x => x.Key == uploadItem.Key);

                        if (dataSyncDto is not null)
                        {
                            dataSyncDto.LocalTimestamp = uploadItem.Timestamp;
                            dataSyncDto.ServerTimestamp = uploadItem.Timestamp;

                            _dataSyncRepository.AddOrUpdate(dataSyncDto);

                            // maxDate keeps the latest timestamp among the matched items. For
                            // example, items stamped 10:00 and 12:30 leave 12:30.
                            maxDate = DateHelper.Max(maxDate, uploadItem.Timestamp);
                        }
                    }

                    // If no item matched, maxDate is still MinValue, and the stored last-update
                    // value is not overwritten.
                    if (maxDate != DateTime.MinValue)
                    {
                        SyncPreferences.Sync_LastUpdate = maxDate.ToString(Const.DateFormats.ddMMyyyy_HHmm);
                    }
                });
            }
            else
            {
                LogService.Current.Info("Upload status: failed");
            }
        }

        /// <summary>
        /// Returns true whenever the server reports success, even with zero items. On failure it
        /// returns false and changes nothing locally.
        /// </summary>
        private async Task<bool> DownloadImplementationAsync(string linkId, string[] keys)
        {
            bool isDataLoaded = false;

            var downloadRequest = new DownloadRequest
            {
                LinkId = linkId,
                Keys = keys
            };

            var downloadResponse = await SyncApi.Current.DownloadFromServer(downloadRequest);

            if (downloadResponse.IsSuccess)
            {
                LogService.Current.Info("Download status: success");

                await Task.Run(() =>
                {
                    DateTime maxDate = DateTime.MinValue;

                    foreach (var downloadItem in downloadResponse.Content.Items)
                    {
                        // An existing entry is reused by key, so the snapshot is replaced rather
                        // than duplicated. An unknown key gets a new entry.
                        var dataSyncDto = _dataSyncRepository.Find(x => x.Key == downloadItem.Key) ?? new DataSyncDto { Key = downloadItem.Key };

                        dataSyncDto.JsonData = downloadItem.JsonData;
                        dataSyncDto.Hash = downloadItem.Hash;
                        dataSyncDto.LocalTimestamp = downloadItem.Timestamp;
                        dataSyncDto.ServerTimestamp = downloadItem.Timestamp;

                        // The snapshot is saved with both timestamps set to the server value
                        // before its data is applied to the tables.
                        _dataSyncRepository.AddOrUpdate(dataSyncDto);

                        // Each item is applied inside the loop, so the tables are updated one key
                        // at a time in response order.
                        UpdateLocalDataByKey(dataSyncDto);

                        maxDate = DateHelper.Max(maxDate, downloadItem.Timestamp);
                    }

                    if (maxDate != DateTime.MinValue)
                    {
                        SyncPreferences.Sync_LastUpdate = maxDate.ToString(Const.DateFormats.ddMMyyyy_HHmm);
                    }
                });

                isDataLoaded = true;
            }
            else
            {
                LogService.Current.Info("Download status: failed");
            }

            return isDataLoaded;
        }

        /// <summary>
        /// Prefix checks come first and match month keys. Fixed keys are then matched by exact
        /// name. A key that matches nothing is only logged.
        /// </summary>
        private void UpdateLocalDataByKey(DataSyncDto entry)
        {
            LogService.Current.Info($"key: {entry.Key}");

            // сон, прогноз является таблицей
            if (entry.Key.StartsWith("SLEEP_"))
            {
                UpdateLocalSleeps(entry);

                return;
            }

            // события является таблицей
            if (entry.Key.StartsWith("EVENTS_"))
            {
                UpdateLocalEvents(entry);

                return;
            }

            if (entry.Key == "planning_sleeps")
            {
                UpdateLocalFutureSleeps(entry);
                return;
            }

            if (entry.Key == "children")
            {
                UpdateLocalChildren(entry);
                return;
            }

            if (entry.Key == "event_categories")
            {
                UpdateLocalEventCategories(entry);
                return;
            }

            if (entry.Key == "sleep_stats")
            {
                UpdateLocalSleepStats(entry);
                return;
            }

            if (entry.Key == "event_stats")
            {
                UpdateLocalEventStats(entry);
                return;
            }

            if (entry.Key == "review_stats")
            {
                UpdateLocalShortReviewStats(entry);
                return;
            }


            if (entry.Key == "places")
            {
                UpdateLocalPlaces(entry);
                return;
            }

            if (entry.Key == "tags")
            {
                UpdateLocalTags(entry);
                return;
            }

            if (entry.Key == "day_notes")
            {
                UpdateLocalNotes(entry);
                return;
            }

            if (entry.Key == "norms")
            {
                UpdateLocalNorms(entry);
                return;
            }

            if (entry.Key == "settings")
            {
                // The settings JSON is read as RootPreferencesDto and passed to
                // LoadPreferencesFromServer.
                var dto = entry.JsonData.Deserialize<RootPreferencesDto>();

                LoadPreferencesFromServer(dto);
            }
        }

        //прогнозы являются таблицей 
        private void UpdateLocalFutureSleeps(DataSyncDto entry)
        {
            // Uses one of two paths. If every server item is valid, local planned sleeps are
            // merged by SyncId. Otherwise Delete is called without a condition, and all server
            // items are added.
            var apiFutureSleeps = entry.JsonData.Deserialize<FutureSleepApi[]>();

            // All returns true for an empty array, so an empty server list takes the merge path.
            // Every valid local item is then deleted.
            if (apiFutureSleeps.All(x => x.IsValid()))
            {
                //словарь из api-данных
                var apiDict = apiFutureSleeps.ToSafeDictionary(x => x.SyncId, x => x);


                var localDict = _planningSleepRepository
                    .AllRaw()
                    .Select(x => x.ToApi())
                    .ToSafeDictionary(x => x.SyncId, x => x);

                var updateItems = new List<FutureSleepApi>();
                var addItems = new List<FutureSleepApi>();

                //определим, что нужно добавить и обновить в локальной БД вне зависимости
                //от того, что нужно сделать с сервером
                //логика: 
                // - если в словаре другого (как правило, приходящего с сервера) нет 
                // какого-либо ключа, который есть (как правило, в локальном словаре), то нужно удалить
                // запись, соответствующую этому ключу из локальной словаря
                // - если ключу в БД SQLite соответствует запись в другом словаре, и при этом отличаются
                // время начала, либо длительность сна, либо дни недели, то записи должны быть заменены
                foreach (var (key, sleepApi) in apiDict)
                {
                    if (localDict.TryGetValue(key, out var localSleepApi))
                    {
                        // An item that exists on both sides is updated only when IsSimilar reports
                        // a difference. The with copy takes the local DbId so the update targets
                        // the existing row.
                        if (!localSleepApi.IsSimilar(sleepApi))
                        {
                            var itemForUpdate = sleepApi with { DbId = localSleepApi.DbId };

                            updateItems.Add(itemForUpdate);
                        }
                    }
                    else
                    {
                        // A SyncId the local data lacks is queued for insertion.
                        addItems.Add(sleepApi);
                    }
                }

                // Only valid local items missing from the server are deleted; invalid local rows
                // survive this path. Example: with local A and B and server B and C, A is deleted,
                // C is added, and B is updated if it differs.
                foreach (var (key, futureSleepApi) in localDict.Where(x => x.Value.IsValid() && !apiDict.ContainsKey(x.Key)))
                {
                    _planningSleepRepository.Delete(x => x.SyncId == key);
                }

                //выполним обновление локальной БД SQLite
                _planningSleepRepository.AddRaw(addItems.Select(x => x.ToDb()));
                // Additions are written before updates, and both go through the raw repository
                // methods with converted database models.
                _planningSleepRepository.UpdateRaw(updateItems.Select(x => x.ToDb()));
            }
            else
            {
                // This path runs when at least one server item is invalid. The server items,
                // invalid ones included, are converted and added after the unconditional Delete.
                _planningSleepRepository.Delete();

                var list = apiFutureSleeps.Select(x => x.ToDb()).Select(x => x.ToDto());

                _planningSleepRepository.Add(list);
            }
        }
    }
}
