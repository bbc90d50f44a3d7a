/*
 * The built-in sleep tag types, as the obsolete Type column of the tags table stores them.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum SleepTagEnum
    {
        New = 0,
        Sick = 1,
        Tired = 2
    }
}
