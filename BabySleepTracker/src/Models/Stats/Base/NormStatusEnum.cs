/*
 * Result of comparing a value with its norm: None, Equal, Less or Great.
 */
namespace BabySleepTracker.Models.Common.Stats.Base;

public enum NormStatusEnum
{
    None,

    Equal,

    Less,

    Great
}
