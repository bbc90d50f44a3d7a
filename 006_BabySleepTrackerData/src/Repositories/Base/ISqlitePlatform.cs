/*
 * Platform contract that opens named SQLite connections, resolves database file paths and raises
 * DataChanged through OnDataChanged.
 */
using System;
using SQLite;

namespace BabySleepTracker.Data.Repositories.Base
{
    public interface ISqlitePlatform
    {
        event EventHandler DataChanged;

        SQLiteConnection GetConnection(string dbName);

        void OnDataChanged(Object sender);

        string GetPath(string dbName);
    }
}
