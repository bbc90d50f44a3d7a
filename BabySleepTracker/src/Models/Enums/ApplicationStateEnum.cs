/*
 * Three application states with implicit values 0, 1 and 2, in declared order.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum ApplicationStateEnum
    {
        Trial,
        TemporaryFull,
        Full
    }
}
