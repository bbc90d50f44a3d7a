/*
 * Short-review statistics block settings row. Its constructor sets only the block type to Short,
 * after the base constructor has run.
 */
using System;
using SQLite;

namespace BabySleepTracker.Data.Models.Db.StatsSettings
{
    [Table("ShortReviewSettings")]
    public sealed class ShortReviewSettingsDb : SettingsItemDbBase
    {
        public ShortReviewSettingsDb() : base()
        {
            Type = Enums.BlockTypeEnum.Short;
        }
    }
}
