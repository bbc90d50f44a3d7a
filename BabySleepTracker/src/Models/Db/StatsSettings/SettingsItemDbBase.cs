/*
 * Shared base for statistics settings rows: a string type key, display order, favourite flag, and
 * enabled flag.
 */
using System;
using BabySleepTracker.Models.Db.Base;

namespace BabySleepTracker.Models.Db.StatsSettings;

public abstract class SettingsItemDbBase : DbEntityOld
{
    [Obsolete]
    public int Type { get; set; }

    public string? TypeNew { get; set; }
    public int Order { get; set; }
    public bool IsInFavorites { get; set; }
    /// <summary>
    /// New rows start enabled.
    /// </summary>
    public bool IsEnabled { get; set; } = true;
}
