namespace BabySleepTracker.Infrastructure.Data
{
    using System.Linq;
    using SQLite;
    using Migrations.Base;
    using Services;

    /// <summary>
    /// Holds the app's one SQLite connection, opened on first use from DbFileName. A new file gets
    /// the tables and the default data; an older file gets the tables brought up to date and then
    /// every migration above its stored version, in the listed order. The version lives in the
    /// file itself, so a restored backup is migrated the next time the connection opens.
    /// </summary>
    public abstract class DbContextBase
    {
        private readonly ISqlitePlatform _sqlitePlatform;
        private readonly object _sync = new object();
        private SQLiteConnection _connection;

        protected DbContextBase(ISqlitePlatform sqlitePlatform)
        {
            _sqlitePlatform = sqlitePlatform;
        }

        /// <summary>
        /// Name of the database file without its extension.
        /// </summary>
        public string DbFileName { get; set; }

        public abstract int DbVersion { get; }

        protected SqliteMigrationBase[] Migrations { get; set; } = new SqliteMigrationBase[0];

        public SQLiteConnection Connection
        {
            get
            {
                lock (_sync)
                {
                    if (_connection == null)
                    {
                        var connection = _sqlitePlatform.GetConnection(DbFileName);
                        Prepare(connection);
                        _connection = connection;
                    }

                    return _connection;
                }
            }
        }

        /// <summary>
        /// Closes the file so it can be replaced or deleted; the next use of Connection opens it
        /// again.
        /// </summary>
        public void CloseConnection()
        {
            lock (_sync)
            {
                _connection?.Close();
                _connection = null;
            }
        }

        protected abstract void CreateTables(SQLiteConnection db);

        protected abstract void InitData(SQLiteConnection db);

        private void Prepare(SQLiteConnection db)
        {
            db.CreateTable<DbVersionDb>();
            var stored = db.Find<DbVersionDb>(DbVersionDb.RowId);

            if (stored == null)
            {
                CreateTables(db);
                InitData(db);
            }
            else if (stored.Version < DbVersion)
            {
                CreateTables(db);
                foreach (var migration in Migrations.Where(x => x.DbVersion > stored.Version && x.DbVersion <= DbVersion))
                {
                    migration.BeforeStart();
                    migration.Execute(db, stored.Version, DbVersion);
                }
            }
            else
            {
                return;
            }

            LogService.Current.Info($"Database version {DbVersion}");
            db.InsertOrReplace(new DbVersionDb { Id = DbVersionDb.RowId, Version = DbVersion });
        }

        /// <summary>
        /// The one row that records which schema version the file holds.
        /// </summary>
        [Table("DbVersion")]
        private sealed class DbVersionDb
        {
            public const int RowId = 1;

            [PrimaryKey]
            public int Id { get; set; }

            public int Version { get; set; }
        }
    }
}
