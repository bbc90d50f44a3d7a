/*
 * Numbering of sleeps in the list: none (zero), through all sleeps, or day and night apart.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum SleepNumberingTypeEnum
    {
        None = 0,
        EndToEnd,
        Separate
    }
}
