namespace BabySleepTracker.Models.Stats.Base;

/// <summary>
/// The way to calculate statistics.
/// Sum - just number, like events, etc,
/// Time - evaluation in DateTime, for example, sleep, walk, etc
/// </summary>
public enum StatsCalculationTypeEnum
{
    Sum,

    Time
}
