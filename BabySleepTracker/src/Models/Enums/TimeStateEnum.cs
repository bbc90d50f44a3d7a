/*
 * Where a list entry stands against the selected day. Present is zero, so an entry that no
 * strategy marks counts as the selected day's.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum TimeStateEnum
    {
        Present = 0,
        Past,
        Future
    }
}
