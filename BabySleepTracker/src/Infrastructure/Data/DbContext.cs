/*
 * Sets up the app's SQLite database by giving its schema version, the migrations it knows, the
 * tables to create and the default rows to seed. The constructor hands the platform to the base
 * context and fills Migrations. CreateTables and InitData override base hooks that receive an open
 * connection. InitData depends on reading back the categories it has just inserted, because each
 * category's default event settings are built from the SyncId stored in its row.
 */
namespace BabySleepTracker.Infrastructure.Data
{
    using System.Linq;
    using SQLite;
    using Converters.Sleep;
    using Converters.Events;
    using Converters.Norms;
    using Converters.StatsSettings;
    using Extensions;
    using Factories;
    using Helpers;
    using Migrations.Base;
    using Models.Db.Billing;
    using Models.Db.Children;
    using Models.Db.DataSync;
    using Models.Db.DayNotes;
    using Models.Db.Events;
    using Models.Db.Norms;
    using Models.Db.Sleeps;
    using Models.Db.StatsSettings;
    using Repositories.Base;
    using Migrations;
    using Models.Dto.Sleep;

    public sealed class DbContext : DbContextBase
    {
        public DbContext(ISqlitePlatform sqLitePlatform)
            : base(sqLitePlatform)
        {
            // Migrations are listed in ascending version order, 14 through 68, while DbVersion is
            // 69; a new migration is appended after Version68Migration.
            Migrations = new SqliteMigrationBase[]
            {
                new Version14Migration(), 
                new Version21Migration(), 
                new Version25Migration(),
                new Version27Migration(), 
                new Version28Migration(), 
                new Version45Migration(),
                new Version47Migration(), 
                new Version54Migration(), 
                new Version55Migration(),
                new Version57Migration(), 
                new Version58Migration(), 
                new Version59Migration(),
                new Version60Migration(), 
                new Version65Migration(), 
                new Version66Migration(),
                new Version68Migration(),
            };
        }

        protected override void CreateTables(SQLiteConnection db)
        {
            // Each call builds a table from the row type's mapping; sqlite-net's CreateTable adds
            // missing columns to an existing table rather than failing.
            db.CreateTable<SleepItemDb>();
            db.CreateTable<SleepPlaceDb>();
            db.CreateTable<SleepFoodDb>();
            db.CreateTable<ChildItemDb>();
            db.CreateTable<SleepTagDb>();
            db.CreateTable<SleepNormDb>();
            db.CreateTable<PurchaseDb>();
            db.CreateTable<ShortReviewSettingsDb>();
            db.CreateTable<SleepListSettingsDb>();
            db.CreateTable<EventListSettingsDb>();
            db.CreateTable<EventCategoryDb>();
            db.CreateTable<DayNoteDb>();
            db.CreateTable<PlanningSleepDb>();
            db.CreateTable<DataSyncDb>();
        }

        protected override void InitData(SQLiteConnection db)
        {
            // Seeds the default tags, places, sleep norms, sleep list settings and short review
            // settings, converting each to its row type and bulk inserting it.
            var tags = InitialDataHelper.CreateDefaultTags();
            var dbTags = tags.Select(x => SleepTagConverter.ToDb(x));
            db.InsertAll(dbTags);

            var places = InitialDataHelper.CreateDefaultSleepPlaces();
            var dbPlaces = places.Select(x => SleepPlaceConverter.ToDb(x));
            db.InsertAll(dbPlaces);

            var sleepNorms = InitialDataHelper.GetDefaultSleepNorms();
            var dbNorms = sleepNorms.Select(x => SleepNormConverter.ToDb(x));
            db.InsertAll(dbNorms);

            var defaultSleepListSettings = InitialDataHelper.CreateDefaultSleepListSettings();
            var dbSleepListSettings = defaultSleepListSettings.Select(x => x.ToDb());
            db.InsertAll(dbSleepListSettings);

            var defaultShortReviewSettings = InitialDataHelper.CreateDefaultShortReviewSettings();
            var dbDefaultShortReviewSettings = defaultShortReviewSettings.Select(x => x.ToDb());
            db.InsertAll(dbDefaultShortReviewSettings);

            var categories = InitialDataHelper.CreateDefaultEventCategories();
            // InsertAll gives no SyncId (the repositories give one on add), so each category gets it here.
            var dbCategories = categories.Select(x => x with { SyncId = System.Guid.NewGuid().ToString() }).Select(x => x.ToDb());
            db.InsertAll(dbCategories);

            // Reads back every category row in the table's own order, including any rows already
            // present, so that each one's stored SyncId can be used.
            var list = db.Table<EventCategoryDb>().ToArray();
            for (var i = 0; i < list.Length; i++)
            {
                var item = list[i];
                // The factory receives i * 6 as the order, so the first category gets 0, the
                // second 6 and the third 12.
                var newOrder = i * 6;
                var defaultEventList = EventsFactory.CreateSettingsForCategory(item.SyncId, newOrder);
                var dbList = defaultEventList.Select(x => x.ToDb());
                db.InsertAll(dbList);
            }
        }

        /// <summary>
        /// Schema version reported to the base context; it is one above the newest migration listed
        /// in the constructor.
        /// </summary>
        public override int DbVersion => 69;
    }
}
