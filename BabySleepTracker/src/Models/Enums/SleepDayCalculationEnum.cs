/*
 * Chooses how sleeps are grouped into a day. DayFirst is zero: a day starts after the last night.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum SleepDayCalculationEnum
    {
        DayFirst = 0,
        Midnight,
        NightFirst
    }
}
