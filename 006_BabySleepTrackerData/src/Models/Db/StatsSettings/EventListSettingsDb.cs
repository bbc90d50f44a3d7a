/*
 * Event-list statistics block settings row. It is enabled and Short by default, and has no Table
 * attribute, so SQLite-net names its table after the class.
 */
using System;
using BabySleepTracker.Data.Models.Enums;
using SQLite;

namespace BabySleepTracker.Data.Models.Db.StatsSettings
{
    public sealed class EventListSettingsDb : SettingsItemDbBase
    {
        public EventListSettingsDb() : base()
        {
            IsEnabled = true;
            Type = BlockTypeEnum.Short;
        }

        public int EventCategoryId { get; set; }
    }
}
