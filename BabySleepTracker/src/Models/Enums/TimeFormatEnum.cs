/*
 * Clock format, 24-hour first (zero).
 */
namespace BabySleepTracker.Models.Enums
{
    public enum TimeFormatEnum
    {
        H24 = 0,
        H12
    }
}
