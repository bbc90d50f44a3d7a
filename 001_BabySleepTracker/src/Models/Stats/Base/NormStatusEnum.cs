namespace BabySleepTracker.Models.Stats.Base;

public enum NormStatusEnum
{
    None,

    Equal,

    Less,

    Great
}
