/*
 * Keeps the local database and preference store in step with data synced from the server.
 * UpdateLocalEvents and UpdateLocalSleeps each take one sync entry, whose key names a month, and
 * rewrite that month's local rows in one of two ways. If every incoming item already carries local
 * ids, they compute a diff by SyncId. Otherwise they wipe the month and insert everything again.
 * SavePreferencesFromClient and LoadPreferencesFromServer are mirror images: each preference group
 * becomes one JSON string in a RootPreferencesDto, and is read back from that string.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Common.Settings;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.DataSync;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Infrastructure.Services;

public sealed partial class DataSyncFacade : IDataSyncFacade
{
    private void UpdateLocalEvents(DataSyncDto entry)
    {
        // A key without the "EVENTS_" prefix form is skipped silently, so no local rows change.
        if (!DataSyncKeys.IsValidKey(entry.Key, "EVENTS_"))
            return;

        var (year, month) = DataSyncKeys.GetYearAndMonth(entry.Key, "EVENTS_");
        // The window is half-open, [first of month, first of next month). For month 12, AddMonths
        // rolls endDate over to January of the following year.
        var date = new DateTime(year, month, 1);
        var endDate = date.AddMonths(1);

        var apiEvents = JsonHelper.Deserialize<EventApi[]>(entry.JsonData)!;
        // All returns true for an empty array. An empty server month therefore takes the diff
        // path, and that path deletes every local event in the window.
        if (apiEvents.All(x => x.DbId > 0 && x.ChildId > 0))
        {
            var apiDict = apiEvents.ToSafeDictionary(
                x => x.SyncId!,
                x => x);

            // Local rows are converted to API form so that both sides can be matched by SyncId and
            // compared with IsSimilar.
            var localItems = _eventRepository.AllRaw(
                x => x.StartDate >= date && x.StartDate < endDate);

            var localDict = localItems.Select(x => x.ToApi()).ToSafeDictionary(
                x => x.SyncId!,
                x => x);

            var toUpdate = new List<EventApi>();
            var toAdd = new List<EventApi>();

            foreach (var (key, apiItem) in apiDict)
            {
                if (localDict.TryGetValue(key, out var localItem))
                {
                    if (!localItem.IsSimilar(apiItem))
                    {
                        // The server's content wins, but the local DbId and ChildId are kept so
                        // that the update hits the existing row.
                        localItem = apiItem with { DbId = localItem.DbId, ChildId = localItem.ChildId };
                        toUpdate.Add(localItem);
                    }
                }
                else
                {
                    toAdd.Add(apiItem);
                }
            }

            // A local row whose SyncId the server no longer sends has been removed elsewhere, so
            // it is deleted here.
            foreach (var (key, localItem) in localDict.Where(item => !apiDict.ContainsKey(item.Key)))
                _eventRepository.Delete(x => x.SyncId == key);

            // Deletions run first, then inserts of new SyncIds, then updates of changed ones.
            _eventRepository.AddRaw(toAdd.Select(x => x.ToDb()));
            _eventRepository.UpdateRaw(toUpdate.Select(x => x.ToDb()));
            return;
        }

        // Fallback when any item lacks a positive DbId or ChildId: the whole month is cleared by
        // StartDate and the server's list is written as given.
        _eventRepository.Delete(x => x.StartDate >= date && x.StartDate < endDate);
        _eventRepository.InsertOrReplaceRaw(apiEvents.Select(x => x.ToDb()));
    }

    /// <summary>
    /// Uses the same algorithm as UpdateLocalEvents, for sleeps. It uses the "SLEEP_" prefix and
    /// filters on StartTime.
    /// </summary>
    private void UpdateLocalSleeps(DataSyncDto entry)
    {
        if (!DataSyncKeys.IsValidKey(entry.Key, "SLEEP_"))
            return;

        var (year, month) = DataSyncKeys.GetYearAndMonth(entry.Key, "SLEEP_");
        var date = new DateTime(year, month, 1);
        var endDate = date.AddMonths(1);

        var apiItems = JsonHelper.Deserialize<SleepApi[]>(entry.JsonData)!;
        // The diff path runs only when every item has positive DbId and ChildId; otherwise control
        // falls through to the clear-and-reinsert path below.
        if (apiItems.All(x => x.DbId > 0 && x.ChildId > 0))
        {
            var apiDict = apiItems.ToSafeDictionary(
                x => x.SyncId!,
                x => x);

            var localItems = _sleepRepository.AllRaw(
                x => x.StartTime >= date && x.StartTime < endDate);

            var localDict = localItems.Select(x => x.ToApi()).ToSafeDictionary(
                x => x.SyncId!,
                x => x);

            var toUpdate = new List<SleepApi>();
            var toAdd = new List<SleepApi>();

            foreach (var (key, apiItem) in apiDict)
            {
                if (localDict.TryGetValue(key, out var localItem))
                {
                    if (!localItem.IsSimilar(apiItem))
                    {
                        // The local ids are kept so that UpdateRaw targets the row already stored.
                        localItem = apiItem with { DbId = localItem.DbId, ChildId = localItem.ChildId };
                        toUpdate.Add(localItem);
                    }
                }
                else
                {
                    toAdd.Add(apiItem);
                }
            }

            foreach (var (key, localItem) in localDict.Where(item => !apiDict.ContainsKey(item.Key)))
                _sleepRepository.Delete(x => x.SyncId == key);

            _sleepRepository.AddRaw(toAdd.Select(x => x.ToDb()));
            _sleepRepository.UpdateRaw(toUpdate.Select(x => x.ToDb()));
            return;
        }

        // Rows whose StartTime falls in the month are removed before the server's items are
        // inserted or replaced.
        _sleepRepository.Delete(x => x.StartTime >= date && x.StartTime < endDate);
        _sleepRepository.InsertOrReplaceRaw(apiItems.Select(x => x.ToDb()));
    }
    
    /// <summary>
    /// Snapshots each preference group as a JSON string. TimeZone is the one exception: it is built
    /// from a dictionary taken from DateAndTimePreferences and not from an instance ToJson.
    /// </summary>
    private static RootPreferencesDto SavePreferencesFromClient()
    {
        return new RootPreferencesDto {
            Application = new AppPreferences().ToJson(),
            Sleeps = new SleepPreferences().ToJson(),
            Events = new EventPreferences().ToJson(),
            ShortReview = new ShortReviewPreferences().ToJson(),
            SleepPlace = new SleepPlacesPreferences().ToJson(),
            TimeZone = JsonHelper.Serialize(DateAndTimePreferences.ToDictionary()),
            TimeCalc = new TimeCalcPreferences().ToJson(),
            Chart = new ChartPreferences().ToJson(),
            SleepExcelReport = new SleepExcelReportPreferences().ToJson(),
            EventExcelReport = new EventExcelReportPreferences().ToJson(),
            Norms = new NormsPreferences().ToJson(),
            RatioDiagram = new RatioDiagramPreferences().ToJson(),
            ReportsAndDiagrams = new ReportsAndDiagramPreferences().ToJson(),
            Widget = new WidgetPreferences().ToJson()
        };
    }

    /// <summary>
    /// Applies each JSON string from the server to its preference group, field for field as
    /// SavePreferencesFromClient wrote them.
    /// </summary>
    private static void LoadPreferencesFromServer(RootPreferencesDto preferences)
    {
        new AppPreferences().FromJson(preferences.Application);
        new SleepPreferences().FromJson(preferences.Sleeps);
        new EventPreferences().FromJson(preferences.Events);
        new ShortReviewPreferences().FromJson(preferences.ShortReview);
        new SleepPlacesPreferences().FromJson(preferences.SleepPlace);
        // TimeZone was stored as a serialized dictionary, so it is turned back into a dictionary
        // before it is handed to DateAndTimePreferences.
        DateAndTimePreferences.FromDictionary(JsonHelper.Deserialize<Dictionary<string, string>>(preferences.TimeZone));
        new TimeCalcPreferences().FromJson(preferences.TimeCalc);
        new ChartPreferences().FromJson(preferences.Chart);
        new SleepExcelReportPreferences().FromJson(preferences.SleepExcelReport);
        new EventExcelReportPreferences().FromJson(preferences.EventExcelReport);
        new NormsPreferences().FromJson(preferences.Norms);
        new RatioDiagramPreferences().FromJson(preferences.RatioDiagram);
        new ReportsAndDiagramPreferences().FromJson(preferences.ReportsAndDiagrams);
        new WidgetPreferences().FromJson(preferences.Widget);
    }
}
