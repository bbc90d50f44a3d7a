/*
 * SQLite-net entity bases: each maps an auto-incremented integer primary key, and the obsolete one
 * also exposes it as an unmapped DbId.
 */
using System;
using SQLite;

namespace BabySleepTracker.Data.Models.Db
{
    [Obsolete]
    public abstract class DbEntity_Old
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        [Ignore]
        public int DbId => Id;
    }
    
    public abstract class DbEntity
    {
        [PrimaryKey]
        [AutoIncrement]
        public int DbId { get; set; }
    }
}
