/*
 * Grades a day on four levels; zero, the default for an unset value, means unrated.
 */
namespace BabySleepTracker.Data.Models.Db.DayNotes
{
    public enum DayStatusEnum
    {
        None = 0,
        Negative = 1,
        Neutral = 2,
        Positive = 3,
    }
}
