/*
 * Provides a day-month-year, 24-hour date-time format, returned as the interned string instance.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class DateFormats
    {
        public static string ddMMyyyy_HHmm => string.Intern("dd.MM.yyyy HH:mm");
    }
}
