/*
 * Writes a JSON file of the app's local data for moving to a new app, refreshing only the sections
 * named by pending keys. WriteMigrationFile takes the pending key list from
 * MigrationDataKeysHelper and expands it to every section when it holds the OtherConstant.NoData
 * marker. It then asks the data sync facade for each section's JSON, merges the results into the
 * file's existing contents and writes the file back. Pending keys are cleared and the backup date
 * is stored only after a successful write. Any exception is logged and swallowed, so the keys stay
 * pending for the next call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BabySleepTracker.Features.Settings.SettingsBackup.Models;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Db.DataSync;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class LocalBackupService : ILocalBackupService
    {
        /// <summary>
        /// The file lives under the app's cache directory at DataForMigration/data.txt.
        /// </summary>
        private const string MigrationFolder = "DataForMigration";
        private const string MigrationFile = "data.txt";

        private readonly IDataSyncFacade _dataSyncFacade;
        private readonly ISleepRepository _sleepRepository;
        private readonly IEventRepository _eventRepository;

        public void WriteMigrationFile()
        {
            try
            {
                var keys = MigrationDataKeysHelper.GetKeys();

                // The NoData marker asks for a full export: it is replaced by every fixed section
                // name plus one sleeps key and one events key for each month that has data.
                if (keys.Contains(OtherConstant.NoData))
                {
                    keys.Remove(OtherConstant.NoData);
                    keys.Add("children");
                    keys.Add("planning_sleeps");
                    keys.Add("places");
                    keys.Add("tags");
                    keys.Add("event_categories");
                    keys.Add("day_notes");
                    keys.Add("norms");
                    keys.Add("sleep_stats");
                    keys.Add("event_stats");
                    keys.Add("review_stats");
                    keys.Add("settings");

                    var monthsSleep = _sleepRepository.GetMonthsWithData();
                    var sleepKeys = monthsSleep.Select(DataSyncKeys.GetSleepsKey);
                    keys.AddRange(sleepKeys);

                    var monthsEvents = _eventRepository.GetMonthsWithData();
                    var eventKeys = monthsEvents.Select(DataSyncKeys.GetEventsKey);
                    keys.AddRange(eventKeys);
                }

                var migrationDir = Path.Combine(FileSystem.CacheDirectory, MigrationFolder);
                FileSystemHelper.CreateDirectory(migrationDir);

                var pathToFile = Path.Combine(migrationDir, MigrationFile);

                // Loading the existing file first keeps sections that are not in the key list, so
                // a partial run overwrites only the sections it names.
                LocalBackupDto data = null;

                if (File.Exists(pathToFile))
                {
                    data = JsonHelper.Deserialize<LocalBackupDto>(File.ReadAllText(pathToFile));
                }

                // Covers both a missing file and a file whose content deserializes to null.
                data ??= new LocalBackupDto();

                foreach (var key in keys)
                {
                    var jsonString = _dataSyncFacade.GetLocalDataJson(key);

                    // Monthly keys go into dictionaries keyed by the full key, so each month
                    // replaces only its own entry; a key with the prefix that fails IsValidKey
                    // falls through to the switch.
                    if (key.StartsWith("SLEEP_") && DataSyncKeys.IsValidKey(key, "SLEEP_"))
                    {
                        data.Sleeps ??= new Dictionary<string, string>();
                        data.Sleeps[key] = jsonString;
                    }
                    else if (key.StartsWith("EVENTS_") && DataSyncKeys.IsValidKey(key, "EVENTS_"))
                    {
                        data.Events ??= new Dictionary<string, string>();
                        data.Events[key] = jsonString;
                    }
                    else
                    {
                        // Names not matched here are fetched but not stored.
                        switch (key)
                        {
                            case "children":
                                data.Children = jsonString;
                                break;
                            case "planning_sleeps":
                                data.FutureSleeps = jsonString;
                                break;
                            case "places":
                                data.Places = jsonString;
                                break;
                            case "tags":
                                data.Tags = jsonString;
                                break;
                            case "event_categories":
                                data.EventCategories = jsonString;
                                break;
                            case "day_notes":
                                data.Notes = jsonString;
                                break;
                            case "norms":
                                data.Norms = jsonString;
                                break;
                            case "sleep_stats":
                                data.SleepStats = jsonString;
                                break;
                            case "event_stats":
                                data.EventStats = jsonString;
                                break;
                            case "review_stats":
                                data.ShortReviewStats = jsonString;
                                break;
                            case "settings":
                                data.Settings = jsonString;
                                break;
                        }
                    }
                }

                // Saving and recording the date come before clearing the keys, so a failure while
                // writing leaves the pending keys for a retry.
                File.WriteAllText(pathToFile, JsonHelper.Serialize(data));
                BackupPreferences.LastMigrationBackupDate = NodaTimeHelper.Today;
                MigrationDataKeysHelper.Clear();
            }
            catch (System.Exception ex)
            {
                // Uses the Error overload without a message, so the exception's own message
                // becomes the log text.
                LogService.Current.Error(ex);
            }
        }

        public LocalBackupService(
            IDataSyncFacade dataSyncFacade,
            ISleepRepository sleepRepository,
            IEventRepository eventRepository)
        {
            _dataSyncFacade = dataSyncFacade;
            _sleepRepository = sleepRepository;
            _eventRepository = eventRepository;
        }
    }
}
