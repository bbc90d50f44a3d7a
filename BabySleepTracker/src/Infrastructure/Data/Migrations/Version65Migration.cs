/*
 * Upgrades stored data to version 65. Each row without one gets a GUID sync ID, and references
 * held as old integer row IDs are rewritten as those sync IDs. Maps from integer ID to sync ID are
 * built first for children, places, tags and event categories; later steps read them, so the
 * map-building steps must run first. Preferences that held integer IDs move to sync-ID values,
 * four secure-storage entries are cleared, and sync keys are registered per table and per month
 * that has sleeps or events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Db.Base;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Db.StatsSettings;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version65Migration : SqliteMigrationBase
    {
        public override int DbVersion => 65;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // children
            var childrenMap = ProcessOldEntity<ChildItemDb>(db);

            // places => tags
            var placesMap = ProcessPlaces(db);
            // Tags come straight from their own table. The place map is built inside
            // ProcessPlaces, which also converts the default-place preference.
            var tagsMap = ProcessOldEntity<SleepTagDb>(db);

            // sleeps
            ProcessSleeps(db, childrenMap, placesMap, tagsMap);

            // future sleeps
            ProcessFutureSleeps(db, childrenMap, placesMap);

            // categories
            var categoriesMap = ProcessCategories(db);

            // events
            ProcessEvents(db, childrenMap, categoriesMap);

            // events stats
            ProcessEventStats(db, categoriesMap);

            // short review
            ProcessOldEntity<ShortReviewSettingsDb>(db);

            // sleep list
            ProcessOldEntity<SleepListSettingsDb>(db);

            // day notes
            ProcessEntity<DayNoteDb>(db);

            // norms
            ProcessOldEntity<SleepNormDb>(db);

            // These calls run only after every table rewrite above has returned, so an exception
            // in an earlier step leaves these stored values in place.
            SecureStorageFacade.ClearValue("PasswordKey");
            SecureStorageFacade.ClearValue("TokenKey");
            SecureStorageFacade.ClearValue("LinkIdKey");
            SecureStorageFacade.ClearValue("RelationLinkIdKey");

            SyncKeysHelper.AddKey("children");
            SyncKeysHelper.AddKey("planning_sleeps");
            SyncKeysHelper.AddKey("sleep_stats");
            SyncKeysHelper.AddKey("event_stats");
            SyncKeysHelper.AddKey("review_stats");
            SyncKeysHelper.AddKey("places");
            SyncKeysHelper.AddKey("tags");
            SyncKeysHelper.AddKey("day_notes");
            SyncKeysHelper.AddKey("norms");
            SyncKeysHelper.AddKey("event_categories");
            SyncKeysHelper.AddKey("settings");

            // добавить все ключи - для месяцев сна и месяцев событий
            var firstSleep = db.Table<SleepItemDb>().OrderBy(x => x.StartTime).FirstOrDefault();
            var lastSleep = db.Table<SleepItemDb>().OrderByDescending(x => x.StartTime).FirstOrDefault();
            // Both are null only when the table is empty. A single row is both first and last and
            // yields one key.
            if (firstSleep != null && lastSleep != null)
            {
                // current starts on day 1 so AddMonths never clamps: starting on the 31st, one
                // step would land on the 30th or the 28th and stay there. One key is added per
                // month until current passes the month of the latest StartTime. So a first sleep
                // on the 20th of a month and a last sleep two months later give three keys.
                var current = new DateTime(firstSleep.StartTime.Year, firstSleep.StartTime.Month, 1);
                while (DateHelper.IsLessOrEqualsByYearAndMonth(current, lastSleep.StartTime))
                {
                    SyncKeysHelper.AddKey(DataSyncKeys.GetSleepsKey(current));
                    current = current.AddMonths(1);
                }
            }

            // Events repeat the same month walk over StartDate and build their keys with
            // GetEventsKey.
            var firstEvent = db.Table<SleepFoodDb>().OrderBy(x => x.StartDate).FirstOrDefault();
            var lastEvent = db.Table<SleepFoodDb>().OrderByDescending(x => x.StartDate).FirstOrDefault();
            if (firstEvent != null && lastEvent != null)
            {
                var current = new DateTime(firstEvent.StartDate.Year, firstEvent.StartDate.Month, 1);
                while (DateHelper.IsLessOrEqualsByYearAndMonth(current, lastEvent.StartDate))
                {
                    SyncKeysHelper.AddKey(DataSyncKeys.GetEventsKey(current));
                    current = current.AddMonths(1);
                }
            }
        }

        /// <summary>
        /// Builds the place map, then turns the integer default-place preference into its string
        /// form. A value of 0 becomes "last". A positive ID becomes that place's sync ID, looked up
        /// through SafeGet with "empty" as its fallback argument. A negative value becomes "empty".
        /// </summary>
        private static IDictionary<int, string> ProcessPlaces(ISQLiteConnection db)
        {
            var placesMap = ProcessOldEntity<SleepPlaceDb>(db);

            if (SleepPlacesPreferences.DefaultSleepPlace == 0)
            {
                SleepPlacesPreferences.DefaultSleepPlaceNew = "last";
            }
            else
            {
                if (SleepPlacesPreferences.DefaultSleepPlace > 0)
                {
                    SleepPlacesPreferences.DefaultSleepPlaceNew = placesMap.SafeGet(SleepPlacesPreferences.DefaultSleepPlace, "empty");
                }
                else
                {
                    SleepPlacesPreferences.DefaultSleepPlaceNew = "empty";
                }
            }

            return placesMap;
        }

        /// <summary>
        /// Every row gets a sync ID. Child, place and tag references are rewritten only when the
        /// row's ChildId is in the children map; rows for an unmapped child keep their old Places
        /// and Tags text. All rows are then written back.
        /// </summary>
        private static void ProcessSleeps(ISQLiteConnection db, IDictionary<int, string> childrenMap, IDictionary<int, string> placesMap, IDictionary<int, string> tagsMap)
        {
            var list = db.Table<SleepItemDb>().ToArray();
            foreach (var sleepDb in list)
            {
                InitSyncId(sleepDb);
                if (childrenMap.TryGetValue(sleepDb.ChildId, out var childSync))
                {
                    sleepDb.ChildIdForSync = childSync;
                    sleepDb.Places = string.Join(OtherConstant.Separator, ProcessPlacesAndTags(sleepDb.Places, placesMap));
                    sleepDb.Tags = string.Join(OtherConstant.Separator, ProcessPlacesAndTags(sleepDb.Tags, tagsMap));
                }
            }

            db.UpdateAll(list);
        }

        /// <summary>
        /// Turns one separator-joined list into a set of sync IDs. Integer entries are mapped
        /// through placesMap and dropped when they are missing from it. Entries that already parse
        /// as a GUID are kept unchanged, and anything else is dropped. The HashSet removes repeats:
        /// entries 3, 3 and 9, where only 3 is mapped, yield just the sync ID of 3.
        /// </summary>
        private static IEnumerable<string> ProcessPlacesAndTags(string inputString, IDictionary<int, string> placesMap)
        {
            var resultList = new HashSet<string>();
            if (!string.IsNullOrWhiteSpace(inputString))
            {
                var placesList = inputString.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries);
                foreach (var placeString in placesList)
                {
                    if (int.TryParse(placeString, out var oldPlaceId))
                    {
                        if (placesMap.TryGetValue(oldPlaceId, out var placeSync))
                        {
                            resultList.Add(placeSync);
                        }
                    }
                    else
                    {
                        if (Guid.TryParse(placeString, out _))
                        {
                            resultList.Add(placeString);
                        }
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// A planned sleep is rewritten only when its child is mapped. If its PlaceId is set but
        /// not in the place map, PlaceIdForSync becomes an empty string through SafeGet's fallback
        /// argument. If PlaceId is null, PlaceIdForSync is left untouched.
        /// </summary>
        private static void ProcessFutureSleeps(ISQLiteConnection db, IDictionary<int, string> childrenMap, IDictionary<int, string> placesMap)
        {
            var list = db.Table<PlanningSleepDb>().ToArray();
            foreach (var futureSleepDb in list)
            {
                InitSyncId(futureSleepDb);
                if (childrenMap.TryGetValue(futureSleepDb.ChildId, out var childSync))
                {
                    futureSleepDb.ChildIdForSync = childSync;
                    if (futureSleepDb.PlaceId.HasValue)
                    {
                        futureSleepDb.PlaceIdForSync = placesMap.SafeGet(futureSleepDb.PlaceId.Value, string.Empty);
                    }
                }
            }

            db.UpdateAll(list);
        }

        /// <summary>
        /// Also moves three category preferences to sync IDs. The last selected type is changed
        /// only when it is found in the map. The two widget IDs treat 0 as unset; otherwise they
        /// pass null as SafeGet's fallback.
        /// </summary>
        private static IDictionary<int, string> ProcessCategories(SQLiteConnection db)
        {
            var categoriesMap = ProcessOldEntity<EventCategoryDb>(db);

            if (categoriesMap.TryGetValue(EventPreferences.LastSelectedEventType, out var categorySync))
            {
                EventPreferences.LastSelectedEventTypeNew = categorySync;
            }

            if (WidgetPreferences.WidgetCategoryIdForAction != 0)
            {
                WidgetPreferences.WidgetCategoryIdForActionNew = categoriesMap.SafeGet(WidgetPreferences.WidgetCategoryIdForAction, null);
            }

            if (WidgetPreferences.WidgetCategoryIdForAction2 != 0)
            {
                WidgetPreferences.WidgetCategoryIdForAction2New = categoriesMap.SafeGet(WidgetPreferences.WidgetCategoryIdForAction2, null);
            }

            return categoriesMap;
        }

        /// <summary>
        /// Events of a mapped child get both sync references. The category falls back to an empty
        /// string through SafeGet.
        /// </summary>
        private static void ProcessEvents(ISQLiteConnection db, IDictionary<int, string> childrenMap, IDictionary<int, string> categoriesMap)
        {
            var list = db.Table<SleepFoodDb>().ToArray();
            foreach (var eventDb in list)
            {
                InitSyncId(eventDb);
                if (childrenMap.TryGetValue(eventDb.ChildId, out var childSync))
                {
                    eventDb.ChildIdForSync = childSync;
                    eventDb.CategoryIdForSync = categoriesMap.SafeGet(eventDb.CategoryId, string.Empty);
                }
            }

            db.UpdateAll(list);
        }

        /// <summary>
        /// A settings row whose EventCategoryId is not in the category map is deleted, with one
        /// Delete call per row. Only mapped rows are written back, with their category sync ID.
        /// </summary>
        private static void ProcessEventStats(ISQLiteConnection db, IDictionary<int, string> categoriesMap)
        {
            var validList = new List<EventListSettingsDb>();
            var invalidList = new List<EventListSettingsDb>();
            var list = db.Table<EventListSettingsDb>().ToArray();
            foreach (var eventStats in list)
            {
                InitSyncId(eventStats);
                if (categoriesMap.TryGetValue(eventStats.EventCategoryId, out var categorySync))
                {
                    eventStats.EventCategoryIdForSync = categorySync;
                    validList.Add(eventStats);
                }
                else
                {
                    invalidList.Add(eventStats);
                }
            }

            foreach (var eventStats in invalidList)
            {
                db.Delete(eventStats);
            }

            db.UpdateAll(validList);
        }

        /// <summary>
        /// Gives each row of a DbEntityOld-based type a sync ID if it lacks one, saves every row,
        /// and returns a map from DbId to SyncId. If a DbId repeats, the last row's value wins,
        /// because the indexer overwrites.
        /// </summary>
        private static IDictionary<int, string> ProcessOldEntity<T>(ISQLiteConnection db) where T : DbEntityOld, new()
        {
            var result = new Dictionary<int, string>();

            var list = db.Table<T>().ToArray();
            foreach (var entity in list)
            {
                InitSyncId(entity);
                result[entity.DbId] = entity.SyncId;
            }

            db.UpdateAll(list);

            return result;
        }

        /// <summary>
        /// Same steps for types based on DbEntity. Both base types must derive from
        /// DbEntityWithSync for InitSyncId to accept them.
        /// </summary>
        private static IDictionary<int, string> ProcessEntity<T>(ISQLiteConnection db) where T : DbEntity, new()
        {
            var result = new Dictionary<int, string>();

            var list = db.Table<T>().ToArray();
            foreach (var entity in list)
            {
                InitSyncId(entity);
                result[entity.DbId] = entity.SyncId;
            }

            db.UpdateAll(list);

            return result;
        }

        /// <summary>
        /// A SyncId that is not blank is kept, so a row keeps the ID it already has. Null, empty or
        /// whitespace values get a fresh GUID string.
        /// </summary>
        private static void InitSyncId(DbEntityWithSync entity)
        {
            if (string.IsNullOrWhiteSpace(entity.SyncId))
            {
                entity.SyncId = Guid.NewGuid().ToString();
            }
        }
    }
}
