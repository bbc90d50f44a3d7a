/*
 * Base class for a schema migration. A subclass reports the database version it produces and makes
 * its changes in Execute on the open connection. BeforeStart logs that version number.
 */
using BabySleepTracker.Infrastructure.Services;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Migrations.Base
{
    public abstract class SqliteMigrationBase
    {
        public abstract int DbVersion { get; }

        public abstract void Execute(SQLiteConnection db, int oldVersion, int newVersion);

        public void BeforeStart()
        {
            LogService.Current.Info($"Migration {DbVersion}");
        }
    }
}
