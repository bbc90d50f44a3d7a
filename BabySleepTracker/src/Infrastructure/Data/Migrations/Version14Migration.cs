/*
 * Version 14 seeds default sleep places, sleep tags and sleep norms from InitialDataHelper,
 * converting them to rows and inserting them in three batches. The final true gives each InsertAll
 * its own transaction. The inserts go straight to the migration's connection, so no repository
 * SyncId filling or hooks apply, and rows keep whatever their converters set.
 */
using System.Linq;

using SQLite;

using BabySleepTracker.Infrastructure.Data.Converters.Norms;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version14Migration : SqliteMigrationBase
    {
        public override int DbVersion => (int)DbVersions.Version14;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // sleep place
            var defaultSleepPlaces = InitialDataHelper.CreateDefaultSleepPlaces();
            db.InsertAll(defaultSleepPlaces.Select(x => SleepPlaceConverter.ToDb(x)), true);

            // tags
            var defaultTags = InitialDataHelper.CreateDefaultTags();
            db.InsertAll(defaultTags.Select(x => SleepTagConverter.ToDb(x)), true);

            // sleep norm
            var norms = InitialDataHelper.GetDefaultSleepNorms();
            db.InsertAll(norms.Select(x => SleepNormConverter.ToDb(x)), true);
        }
    }
}
