/*
 * Keeps the local records in step with a server account, with sync keys as the unit of exchange.
 * SyncAsync stamps sync entries with server time, sends each entry's key, hash and timestamp to
 * the relevance check, then downloads and uploads whatever key lists the server returns.
 * SyncWithConfirmationAsync decides the direction on first sync: it uploads silently when the
 * cloud account has no keys, otherwise it lets the user choose upload or download after a
 * confirmation. GetLocalDataJson turns one key into the JSON of the matching local records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DataSync;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Models.Api.Children;
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Api.Norms;
using BabySleepTracker.Models.Api.Notes;
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Api.Stats;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.DataSync;
using BabySleepTracker.Models.Dto.DayNotes;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.Sync.Request;
using BabySleepTracker.Models.Rest.Sync.Response;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed partial class DataSyncFacade : IDataSyncFacade
    {
        /// <summary>
        /// Holds the sync entries whose Key, Hash and LocalTimestamp are sent to the server; the
        /// other repositories supply the records that GetLocalDataJson serializes for each key.
        /// </summary>
        private readonly IDataSyncRepository _dataSyncRepository;
        private readonly IPlanningSleepRepository _planningSleepRepository;
        private readonly ISleepRepository _sleepRepository;
        private readonly IEventRepository _eventRepository;
        private readonly IChildrenRepository _childrenRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;
        private readonly ISleepStatsRepository _sleepStatsRepository;
        private readonly IEventStatsRepository _eventStatsRepository;
        private readonly IShortReviewStatsRepository _shortReviewStatsRepository;
        private readonly IPlaceRepository _placeRepository;
        private readonly ITagRepository _tagRepository;
        private readonly INoteRepository _dayNoteRepository;
        private readonly ISleepNormRepository _sleepNormRepository;

        /// <summary>
        /// Only stores the injected repositories and makes no null checks, so a missing dependency
        /// fails only when a method first uses it.
        /// </summary>
        public DataSyncFacade(
            IDataSyncRepository dataSyncRepository, 
            IPlanningSleepRepository planningSleepRepository,
            ISleepRepository sleepRepository,
            IEventRepository eventRepository,
            IChildrenRepository childrenRepository,
            IEventCategoryRepository eventCategoryRepository,
            ISleepStatsRepository sleepStatsRepository,
            IEventStatsRepository eventStatsRepository,
            IShortReviewStatsRepository shortReviewStatsRepository,
            IPlaceRepository placeRepository,
            ITagRepository tagRepository,
            INoteRepository dayNoteRepository,
            ISleepNormRepository sleepNormRepository)
        {
            _dataSyncRepository = dataSyncRepository;
            _planningSleepRepository = planningSleepRepository;
            _sleepRepository = sleepRepository;
            _eventRepository = eventRepository;
            _childrenRepository = childrenRepository;
            _eventCategoryRepository = eventCategoryRepository;
            _sleepStatsRepository = sleepStatsRepository;
            _eventStatsRepository = eventStatsRepository;
            _shortReviewStatsRepository = shortReviewStatsRepository;
            _placeRepository = placeRepository;
            _tagRepository = tagRepository;
            _dayNoteRepository = dayNoteRepository;
            _sleepNormRepository = sleepNormRepository;
        }


        public async Task SyncAsync(string linkId, IReadOnlyList<string> keysForSync)
        {
            // A null key list is treated as empty, so no entries are created and only the entries
            // already stored are sent for the relevance check.
            if (keysForSync == null)
            {
                keysForSync = Array.Empty<string>();
            }

            // Server time is used to stamp the entries so they do not depend on the device clock.
            // If the call returns null or no content, the `?.` chain falls back to
            // NodaTimeHelper.UtcNow instead of throwing.
            var serverTimeApiResult = await SystemApi.Current.ServerTime();
            var utcTime = serverTimeApiResult?.Content?.ServerTimeUtc ?? NodaTimeHelper.UtcNow;
            // The repository work runs on the thread pool. It returns every stored entry, not only
            // the ones created here, so the server compares the whole local set.
            var dataList = await Task.Run(() =>
            {
                // If the NoData marker is anywhere in the list, entries are rebuilt for everything
                // and the other keys in the list are ignored.
                if (keysForSync.Contains(OtherConstant.NoData))
                {
                    CreateAllSyncEntries(utcTime);
                }
                else
                {
                    foreach (var key in keysForSync)
                    {
                        CreateSyncEntry(key, utcTime);
                    }
                }
                return _dataSyncRepository.All();
            });            

            // Each request item carries an entry's Key, Hash and LocalTimestamp, which the server
            // uses to sort keys into the Actual, ForDownload and ForUpload lists.
            var request = new RelevanceRequest
            {
                LinkId = linkId,
                Items = dataList.Select(x => new RelevanceRequestItem
                {
                    Hash = x.Hash,
                    Key = x.Key,
                    Timestamp = x.LocalTimestamp,
                }).ToArray()
            };

            var relevanceResponse = await SyncApi.Current.CheckRelevance(request);
            // A failed relevance call ends the method with no log, no download and no upload.
            if (relevanceResponse.IsSuccess)
            {
                LogService.Current.Info("SyncApi.CheckRelevance is success");

                // The Actual list is only logged. Keys already in step need no transfer.
                if (relevanceResponse.Content.Actual?.Any() == true)
                {
                    LogService.Current.Info($"Similar items count: {relevanceResponse.Content.Actual.Length}");
                }
                else
                {
                    LogService.Current.Info("Similar items count: 0");
                }

                if (relevanceResponse.Content.ForDownload?.Any() == true)
                {
                    LogService.Current.Info($"Need download: {relevanceResponse.Content.ForDownload.Length}");

                    // The download is awaited before the upload starts, and its boolean result is
                    // not checked here. The upload runs even when the download reports failure.
                    await DownloadImplementationAsync(linkId, relevanceResponse.Content.ForDownload);
                }
                else
                {
                    LogService.Current.Info("Need download: 0");
                }

                if (relevanceResponse.Content.ForUpload?.Any() == true)
                {
                    LogService.Current.Info($"Need upload: {relevanceResponse.Content.ForUpload.Length}");

                    await UploadImplementationAsync(linkId, relevanceResponse.Content.ForUpload);
                }
                else
                {
                    LogService.Current.Info("Need upload: 0");
                }
            }
        }

        public async Task SyncWithConfirmationAsync(string linkId)
        {
            var checkDataRequest = new CheckDataRequest(linkId);
            var checkDataApiResult = await SyncApi.Current.CheckData(checkDataRequest);
            if (checkDataApiResult.IsSuccess)
            {
                // A null or empty key list from the server counts as an empty cloud account.
                var emptyCloudAccount = checkDataApiResult.Content.Keys?.Any() != true;
                if (emptyCloudAccount)
                {
                    // With nothing in the cloud, local data is pushed without asking. The sync
                    // keys are then cleared and the first-sync flag is set, so this path is not
                    // offered again.
                    await ForceUploadAsync(linkId);
                    SyncKeysHelper.Clear();
                    SyncPreferences.Sync_IsFirstSyncFired = true;
                }
                else
                {
                    // The popup returns the chosen item's text, and it is matched against the same
                    // resource strings below. Any other result, such as a dismissed sheet, changes
                    // nothing and leaves the first-sync flag unset.
                    var popupResult = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(LocalizedResources.Sync_SyncAfterLogin_Sheet_Title)
                    {
                        Items =
                        {
                            new ContextMenuSelectableItem(LocalizedResources.Sync_SyncAfterLogin_Sheet_Option0),
                            new ContextMenuSelectableItem(LocalizedResources.Sync_SyncAfterLogin_Sheet_Option1),
                        }
                    });

                    // Delay for the popup close animation. For Android only. It will help to avoid ui rendering problems after popup close
                    if (DeviceHelper.IsAndroid)
                    {
                        await Task.Delay(500);
                    }

                    // The first option overwrites the cloud with local data. The flags are set
                    // once the user confirms, whatever the upload's outcome, because
                    // ForceUploadAsync returns no result.
                    if (popupResult == LocalizedResources.Sync_SyncAfterLogin_Sheet_Option0)
                    {
                        if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Sync_SyncAfterLogin_Confirmation0))
                        {
                            await ForceUploadAsync(linkId);
                            SyncKeysHelper.Clear();
                            SyncPreferences.Sync_IsFirstSyncFired = true;
                        }
                    }
                    else if (popupResult == LocalizedResources.Sync_SyncAfterLogin_Sheet_Option1)
                    {
                        // The second option replaces local data with the cloud copy, using local
                        // cleanup. The flags are set only if ForceDownloadAsync reports success.
                        if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Sync_SyncAfterLogin_Confirmation1))
                        {
                            if (await ForceDownloadAsync(linkId, true))
                            {
                                SyncKeysHelper.Clear();
                                SyncPreferences.Sync_IsFirstSyncFired = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds entries for all keys with the server time (or the local fallback), then passes
        /// every key in the sync repository to the upload with its third argument set to true.
        /// </summary>
        public async Task ForceUploadAsync(string linkId)
        {
            var serverTimeApiResult = await SystemApi.Current.ServerTime();
            var utcTime = serverTimeApiResult?.Content?.ServerTimeUtc ?? NodaTimeHelper.UtcNow;
            var keysForSync = await Task.Run(() =>
            {
                CreateAllSyncEntries(utcTime);

                return _dataSyncRepository.GetKeys();
            });

            await UploadImplementationAsync(linkId, keysForSync, true);
        }

        /// <summary>
        /// Returns true only when CheckData succeeds, the server lists at least one key and
        /// DownloadImplementationAsync reports success. An empty account returns false without
        /// touching local data.
        /// </summary>
        public async Task<bool> ForceDownloadAsync(string linkId, bool withLocalCleanup = false)
        {
            var isSuccess = false;
            var checkDataRequest = new CheckDataRequest(linkId);
            var checkDataResult = await SyncApi.Current.CheckData(checkDataRequest);
            if (checkDataResult.IsSuccess)
            {
                LogService.Current.Info("SyncApi.CheckData is success");
                var keysForDownload = checkDataResult.Content.Keys ?? Array.Empty<string>();
                LogService.Current.Info($"SyncApi.CheckData returned '{keysForDownload.Length}' keys");

                if (keysForDownload.Any())
                {
                    // Cleanup runs only when the server has keys. It finishes before the download
                    // starts and does not depend on the download's outcome.
                    if (withLocalCleanup)
                    {
                        await Task.Run(() =>
                        {
                            ClearAllLocalData();
                        }); 
                    }

                    isSuccess = await DownloadImplementationAsync(linkId, keysForDownload); 
                }
            }

            return isSuccess;
        }


        /// <summary>
        /// Local data is judged only by whether the sync repository holds any entry, not by the
        /// record repositories themselves.
        /// </summary>
        public bool HasAnyLocalData()
        {
            return _dataSyncRepository.Any();
        }

        /// <summary>
        /// Month-scoped keys carry a prefix plus a year and month. Fixed keys are matched exactly
        /// and case-sensitively. A null key throws at the first StartsWith.
        /// </summary>
        public string GetLocalDataJson(string key)
        {
            object transferObject;

            if (key.StartsWith("SLEEP_") && DataSyncKeys.IsValidKey(key, "SLEEP_"))
            {
                // Builds the half-open range [first of month, first of next month). For month 12,
                // AddMonths(1) rolls into month 1 of the following year, so a sleep starting
                // exactly at the next month's midnight belongs to the next key.
                var (year, month) = DataSyncKeys.GetYearAndMonth(key, "SLEEP_");
                var date = new DateTime(year, month, day: 1);
                var endDate = date.AddMonths(1);

                // Every repository branch calls CheckAndFillSyncId before AllRaw, so the sync id
                // step runs ahead of the read.
                _sleepRepository.CheckAndFillSyncId();
                // The Select is lazy. The records are converted with ToApi only when
                // JsonHelper.Serialize enumerates them below.
                transferObject = _sleepRepository.AllRaw(x => date <= x.StartTime && x.StartTime < endDate)
                    .Select(x => x.ToApi());
            }
            else if (key.StartsWith("EVENTS_") && DataSyncKeys.IsValidKey(key, "EVENTS_"))
            {
                // Same monthly window as the sleeps, but it filters events on StartDate instead of
                // StartTime.
                var (year, month) = DataSyncKeys.GetYearAndMonth(key, "EVENTS_");
                var date = new DateTime(year, month, day: 1);
                var endDate = date.AddMonths(1);

                _eventRepository.CheckAndFillSyncId();
                transferObject = _eventRepository.AllRaw(x => date <= x.StartDate && x.StartDate < endDate)
                    .Select(x => x.ToApi());
            }
            else if (key == "children")
            {
                _childrenRepository.CheckAndFillSyncId();
                transferObject = _childrenRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "planning_sleeps")
            {
                _planningSleepRepository.CheckAndFillSyncId();
                transferObject = _planningSleepRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "event_categories")
            {
                _eventCategoryRepository.CheckAndFillSyncId();
                transferObject = _eventCategoryRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "sleep_stats")
            {
                _sleepStatsRepository.CheckAndFillSyncId();
                transferObject = _sleepStatsRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "event_stats")
            {
                _eventStatsRepository.CheckAndFillSyncId();
                transferObject = _eventStatsRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "review_stats")
            {
                _shortReviewStatsRepository.CheckAndFillSyncId();
                transferObject = _shortReviewStatsRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "places")
            {
                _placeRepository.CheckAndFillSyncId();
                transferObject = _placeRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "tags")
            {
                _tagRepository.CheckAndFillSyncId();
                transferObject = _tagRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "day_notes")
            {
                _dayNoteRepository.CheckAndFillSyncId();
                transferObject = _dayNoteRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "norms")
            {
                _sleepNormRepository.CheckAndFillSyncId();
                transferObject = _sleepNormRepository.AllRaw().Select(x => x.ToApi());
            }
            else if (key == "settings")
            {
                // Settings come from preferences through SavePreferencesFromClient, so this branch
                // has no repository and no sync id step.
                transferObject = SavePreferencesFromClient();
            }
            else
            {
                // An unknown key, or a prefixed key that fails IsValidKey, serializes an empty
                // string instead of throwing, so callers always receive some JSON text.
                transferObject = string.Empty;
            }

            // Serialization is the single exit point. Any query built above is enumerated here, so
            // repository errors surface at this line.
            return JsonHelper.Serialize(transferObject);
        }
    }
}
