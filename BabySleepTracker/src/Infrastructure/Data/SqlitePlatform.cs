/*
 * Opens SQLite connections to database files in the app data directory and can read a database
 * file out as raw bytes.
 */
namespace BabySleepTracker.Infrastructure.Data
{
    using SQLite;
    using System;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using IoPath = System.IO.Path;
    using IoFile = System.IO.File;

    public sealed class SqlitePlatform : ISqlitePlatform
    {
        #region Interface implementation

        public SQLiteConnection GetConnection(string dbName)
        {
            // Opens the file read-write, creates it if absent, and uses SQLite's serialized
            // threading mode; DateTime values are stored as ticks.
            const SQLiteOpenFlags flags = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex;
            return new SQLiteConnection(GetDbPath(dbName), flags, storeDateTimeAsTicks: true);
        }


        #endregion

        #region Helper methods

        public static string GetDbPath(string dataBaseName)
        {
            var fileName = $"{dataBaseName}.db";
            // A name of "main" maps to main.db inside the app data directory.
            return IoPath.Combine(FileSystem.AppDataDirectory, fileName);
        }

        public static async Task<byte[]> GetDbBytes(string dataBaseName)
        {
            byte[] bytes = null;
            var path = GetDbPath(dataBaseName);
            if (IoFile.Exists(path))
            {
                bytes = await IoFile.ReadAllBytesAsync(path).ConfigureAwait(false);
            }

            // A missing file yields an empty array rather than null.
            if (bytes == null)
                bytes = Array.Empty<byte>();

            return bytes;
        }

        #endregion
    }
}
