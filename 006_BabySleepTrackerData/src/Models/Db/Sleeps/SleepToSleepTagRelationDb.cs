/*
 * Marked obsolete: a row in SleepItemToSleepTagRelations linking one sleep id to one tag id.
 */
using System;

namespace BabySleepTracker.Data.Models.Db.Sleeps
{
    [SQLite.Table("SleepItemToSleepTagRelations")]
    [Obsolete]
    public sealed class SleepToSleepTagRelationDb : DbEntity_Old
    {
        public int SleepId { get; set; }

        public int TagId { get; set; }
    }
}
