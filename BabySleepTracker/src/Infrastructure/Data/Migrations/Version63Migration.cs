/*
 * Fills the sync-id columns of sleeps, events, event-list settings and planned sleeps by mapping
 * each row's local child or category id to that record's SyncId. Two lookups, child DbId to SyncId
 * and event category DbId to SyncId, are built from their tables and used by the blocks below.
 * Only rows whose sync id is null or empty are loaded, so rows already set are not rewritten by
 * the child mapping.
 */
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using SQLite;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Db.Events;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version63Migration : SqliteMigrationBase
    {
        public override int DbVersion => 63;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            try
            {
                // Built once and shared by the sleep, event and planned-sleep blocks.
                var childs = db.Table<ChildItemDb>().ToSafeDictionary(x => x.DbId, y => y.SyncId);

                //Sleeps childRelation
                {
                    var items = db.Table<Models.Db.Sleeps.SleepItemDb>().Where(x => x.ChildIdForSync == null || x.ChildIdForSync == string.Empty).ToArray();
                    foreach (var item in items)
                    {
                        // A ChildId missing from the lookup leaves ChildIdForSync empty, but the
                        // row is still written back.
                        if (childs.TryGetValue(item.ChildId, out var syncId))
                        {
                            item.ChildIdForSync = syncId;
                        }
                    }

                    db.UpdateAll(items);
                }

                //Events childRelation
                {
                    var events = db.Table<EventCategoryDb>().ToSafeDictionary(x => x.DbId, y => y.SyncId);

                    var items = db.Table<Models.Db.Events.SleepFoodDb>().Where(x => x.ChildIdForSync == null || x.ChildIdForSync == string.Empty).ToArray();
                    foreach (var item in items)
                    {
                        if (childs.TryGetValue(item.ChildId, out var syncId))
                        {
                            item.ChildIdForSync = syncId;
                        }

                        // Rows were selected by an empty ChildIdForSync only, so CategoryIdForSync
                        // is overwritten on them whenever the category is found, and never filled
                        // on rows whose child sync id was already set.
                        if (events.TryGetValue(item.CategoryId, out var syncEventId))
                        {
                            item.CategoryIdForSync = syncEventId;
                        }
                    }

                    db.UpdateAll(items);
                }

                //EventsListSettings
                {
                    // Rebuilt here because the event lookup above is scoped to the previous block.
                    var events = db.Table<EventCategoryDb>().ToSafeDictionary(x => x.DbId, y => y.SyncId);
                    var items = db.Table<Models.Db.StatsSettings.EventListSettingsDb>().Where(x => x.EventCategoryIdForSync == null || x.EventCategoryIdForSync == string.Empty).ToArray();
                    foreach (var item in items)
                    {
                        if (events.TryGetValue(item.EventCategoryId, out var syncEventId))
                        {
                            item.EventCategoryIdForSync = syncEventId;
                        }
                    }

                    db.UpdateAll(items);
                }

                //PlanningSleeps childRelation
                {
                    var items = db.Table<Models.Db.Sleeps.PlanningSleepDb>().Where(x => x.ChildIdForSync == null || x.ChildIdForSync == string.Empty).ToArray();
                    foreach (var item in items)
                    {
                        if (childs.TryGetValue(item.ChildId, out var syncId))
                        {
                            item.ChildIdForSync = syncId;
                        }
                    }

                    db.UpdateAll(items);
                }

            }
            catch (System.Exception e)
            {
                // Any exception stops the migration at that point and is only logged; blocks after
                // the failing one do not run, and the exception does not reach the caller.
                LogService.Current.Error(e);
            }
        }
    }
}
