/*
 * Identifies which norm value an input edits: a sleep or wake duration, a sleep count, or Empty.
 */
namespace BabySleepTracker.Areas.Norms.NormEditor.Models;

public enum NormInputTypeEnum
{
    Empty,

    NightSleepDuration,

    DaySleepDuration,

    TotalWakeDuration,

    DayWakeDuration,

    NightWakeDuration,

    DaySleepCount,

    NightSleepCount
}
