/*
 * A planned sleep for a child, stored in SQLite table PlanningSleeps, with start time, offset
 * string, notifications, and place reference.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Base;
using SQLite;

namespace BabySleepTracker.Models.Db.Sleeps;

[Table("PlanningSleeps")]
public sealed class PlanningSleepDb : DbEntityWithChildId
{
    public DateTime Start { get; set; }
    public string StartOffset { get; set; }

    public string? Notifications { get; set; } = string.Empty;

    [Obsolete]
    public int? PlaceId { get; set; }

    /// <summary>
    /// Holds the place reference as a string alongside the obsolete integer PlaceId.
    /// </summary>
    public string? PlaceIdForSync { get; set; }

    public PlanningSleepDb()
    {
        // The start offset is captured from TimeZoneHelper.SelectedOffset when the object is
        // created, not when Start is set.
        StartOffset = TimeSpanHelper.TimeSpanToString(TimeZoneHelper.SelectedOffset);
    }
}
