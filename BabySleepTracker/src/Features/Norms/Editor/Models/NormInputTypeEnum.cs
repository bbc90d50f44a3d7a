/*
 * Names which norm value an editor input holds, with Empty for no value: sleep and wake durations,
 * day and night sleep counts.
 */
namespace BabySleepTracker.Features.Norms.Editor.Models
{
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
}
