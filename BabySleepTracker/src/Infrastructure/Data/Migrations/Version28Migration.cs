/*
 * Version 28 moves sleep food records into event categories. It inserts three default categories
 * and points each food row at one of them based on its Type, then clears Type. It then replaces
 * all event list settings with a new set built per category. Categories and food rows go through
 * the migration's connection, while the new settings are saved through the event stats repository
 * from DependencyContainer.Current.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using SQLite;

using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Data.Converters.Events;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version28Migration : SqliteMigrationBase
    {
        public override int DbVersion => (int)DbVersions.Version28;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // create and add event categories
            var defaultCategories = InitialDataHelper.CreateDefaultEventCategories();

            // The first three entries of CreateDefaultEventCategories are taken by position as
            // feeding, toys and play, and others, so that list's order decides the mapping below.
            var feeding = defaultCategories[0];
            db.Insert(EventCategoryConverter.ToDb(feeding));

            var toysAndPlay = defaultCategories[1];
            db.Insert(EventCategoryConverter.ToDb(toysAndPlay));

            var others = defaultCategories[2];
            db.Insert(EventCategoryConverter.ToDb(others));

            // migrate from old to new format: food
            var items = db.Table<SleepFoodDb>().ToArray();
            foreach (var item in items)
            {
                // The mapping uses the DbId held by each category DTO: Type 0 goes to toys and
                // play, 1 to feeding, and 2 or null to others. Any other value throws
                // ArgumentOutOfRangeException out of Execute before UpdateAll, so no food row is
                // changed.
                var categoryId = item.Type switch
                {
                    0 => toysAndPlay.DbId,
                    1 => feeding.DbId,
                    2 => others.DbId,
                    null => others.DbId,
                    _ => throw new ArgumentOutOfRangeException(),
                };
                item.CategoryId = categoryId;
                item.Type = null;
            }
            db.UpdateAll(items);

            // stats: create new settings
            db.DeleteAll<EventListSettingsDb>();

            var newStatSettings = new List<EventStatsDto>();
            // Categories are read back from the table, so their index follows table read order and
            // their SyncId is the stored value.
            var categories = db.Table<EventCategoryDb>().Select(x => EventCategoryConverter.ToDto(x)).ToArray();
            for (var index = 0; index < categories.Length; index++)
            {
                var category = categories[index];
                // The second argument grows by 6 per category in that order, giving 0, 6 and 12
                // for three categories.
                newStatSettings.AddRange(EventsFactory.CreateSettingsForCategory(category.SyncId, index * 6));
            }

            var resolve = DependencyContainer.Current.Resolve<IEventStatsRepository>();
            resolve.AddOrUpdate(newStatSettings);
        }
    }
}
