namespace BabySleepTracker.Models.Common.Stats.Base;

/// <summary>
/// The way to calculate statistics.
/// Duration - just number, like events, etc,
/// Time - evaluation in DateTime, for example, sleep, walk, etc
/// </summary>
public enum StatsCalculationTypeEnum
{
    Duration,

    Time
}
