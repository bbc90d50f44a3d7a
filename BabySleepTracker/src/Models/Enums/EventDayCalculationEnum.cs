/*
 * Chooses how events are grouped into a day: from midnight (zero) or like the sleeps.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum EventDayCalculationEnum
    {
        FromMidnight = 0,
        SimilarSleeps
    }
}
