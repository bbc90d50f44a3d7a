/*
 * Settings row for one event statistics list, whose type key defaults to the total-count
 * statistic.
 */
using System;

namespace BabySleepTracker.Models.Db.StatsSettings;

public sealed class EventListSettingsDb : SettingsItemDbBase
{
    public EventListSettingsDb()
    {
        TypeNew = EventStatsConst.TotalCount;
    }

    [Obsolete]
    public int EventCategoryId { get; set; }

    /// <summary>
    /// Holds the event category reference as a string alongside the obsolete integer
    /// EventCategoryId.
    /// </summary>
    public string? EventCategoryIdForSync { get; set; }
}
