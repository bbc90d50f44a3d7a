/*
 * Chooses where a counted day begins; AfterLastNightSleep has value zero.
 */
namespace BabySleepTracker.Data.Models.Enums
{
    public enum DayCalculationEnum
    {
        AfterLastNightSleep = 0,
        MidnightToMidnight
    }
}
