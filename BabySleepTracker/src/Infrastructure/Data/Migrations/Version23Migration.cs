/*
 * Registers the step for database version 23. Its Execute body is empty, so passing through this
 * version reads and writes no rows on the connection it is given.
 */
using SQLite;

using BabySleepTracker.Infrastructure.Data.Converters.Norms;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version23Migration : SqliteMigrationBase
    {
        public override int DbVersion => (int)DbVersions.Version23;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
        }
    }
}
