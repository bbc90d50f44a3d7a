/*
 * Settings row for one short review item, SQLite table ShortReviewSettings, defaulting to the
 * sleep-and-wake-duration key.
 */
using SQLite;

namespace BabySleepTracker.Models.Db.StatsSettings;

[Table("ShortReviewSettings")]
public sealed class ShortReviewSettingsDb : SettingsItemDbBase
{
    public ShortReviewSettingsDb()
    {
        TypeNew = "ss_sleep_and_wake_duration";
    }
}
