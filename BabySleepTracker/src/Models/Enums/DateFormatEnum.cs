/*
 * Date format, day first (zero) or month first.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum DateFormatEnum
    {
        DDMMYYYY = 0,
        MMDDYYYY
    }
}
