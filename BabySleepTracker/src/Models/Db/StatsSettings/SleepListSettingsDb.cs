/*
 * Settings row for one sleep list statistic, SQLite table SleepListSettings, defaulting to the
 * sleep-and-wake-duration key.
 */
using SQLite;

namespace BabySleepTracker.Models.Db.StatsSettings;

[Table("SleepListSettings")]
public sealed class SleepListSettingsDb : SettingsItemDbBase
{
    public SleepListSettingsDb()
    {
        TypeNew = "ss_sleep_and_wake_duration";
    }
}
