/*
 * Sleep-list statistics block settings row. Its constructor enables it and sets the block type to
 * Short, after the base constructor has run.
 */
using System;
using SQLite;

namespace BabySleepTracker.Data.Models.Db.StatsSettings
{
    [Table("SleepListSettings")]
    public sealed class SleepListSettingsDb : SettingsItemDbBase
    {
        public SleepListSettingsDb() : base()
        {
            IsEnabled = true;
            Type = Enums.BlockTypeEnum.Short;
        }
    }
}
