/*
 * One recorded sleep for a child, stored in SQLite table DreamItems: start and optional end times,
 * each with its own offset string, night flag, and comment, places, tags and notifications as
 * strings.
 */
using System;
using System.Diagnostics;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Base;
using SQLite;

namespace BabySleepTracker.Models.Db.Sleeps;

[DebuggerDisplay("{StartTime} - {EndTime} - {IsNight}")]
[Table("DreamItems")]
public sealed class SleepItemDb : DbEntityWithChildIdOld
{
    /// <summary>
    /// These text fields start as empty strings rather than null.
    /// </summary>
    public string? Comment { get; set; } = string.Empty;
    public string? Places { get; set; } = string.Empty;
    public string? Tags { get; set; } = string.Empty;
    public string? Notifications { get; set; } = string.Empty;

    /// <summary>
    /// StartTime defaults to NodaTimeHelper.UtcNow. Both offsets are taken from the selected offset
    /// at creation, so a record made and ended in different offsets keeps the creation offset
    /// unless EndOffset is set again.
    /// </summary>
    public SleepItemDb()
    {
        StartTime = NodaTimeHelper.UtcNow;
        StartOffset = TimeSpanHelper.TimeSpanToString(TimeZoneHelper.SelectedOffset);
        EndOffset = TimeSpanHelper.TimeSpanToString(TimeZoneHelper.SelectedOffset);
    }

    public DateTime StartTime { get; set; }
    public string StartOffset { get; set; }
    public DateTime? EndTime { get; set; }
    public string EndOffset { get; set; }
    /// <summary>
    /// Together with the start and end times, this flag is shown in the debugger view.
    /// </summary>
    public bool IsNight { get; set; }

    [Obsolete]
    public int? Place { get; set; }

    [Obsolete]
    public int? PlaceSecond { get; set; }
}
