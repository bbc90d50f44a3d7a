/*
 * Each platform supplies a SQLite-net connection for a given database file name.
 */
using SQLite;

namespace BabySleepTracker.Infrastructure.Data
{
    public interface ISqlitePlatform
    {
        SQLiteConnection GetConnection(string dbName);
    }
}
