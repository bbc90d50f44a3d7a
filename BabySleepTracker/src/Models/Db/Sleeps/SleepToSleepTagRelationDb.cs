/*
 * Obsolete SQLite table linking sleep ids to tag ids, one row per sleep-tag pair.
 */
using System;
using BabySleepTracker.Models.Db.Base;
using SQLite;

namespace BabySleepTracker.Models.Db.Sleeps;

[Table("SleepItemToSleepTagRelations")]
[Obsolete]
public sealed class SleepToSleepTagRelationDb : DbEntityOld
{
    public int SleepId { get; set; }
    public int TagId { get; set; }
}
