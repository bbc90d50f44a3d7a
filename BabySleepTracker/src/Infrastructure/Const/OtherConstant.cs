/*
 * Collects shared values: the bounds of a day as times of day, names and extensions for backup,
 * log and Excel files, a field separator and marker strings.
 */
using System;

namespace BabySleepTracker.Infrastructure.Const
{
    public static class OtherConstant
    {
        /// <summary>
        /// Количество минут в сутках
        /// </summary>
        public const int MinutesPerDay = 1440;

        /// <summary>
        /// These are const, unlike the properties below, so their values are compiled into each
        /// caller.
        /// </summary>
        public const string PlaceEmpty = "empty";
        public const string PlaceLast = "last";
        /// <summary>
        /// This is the last whole second of a day, so a time such as 23:59:59.5 lies after it.
        /// </summary>
        public static TimeSpan DayEnd => new TimeSpan(23, 59, 59);
        public static TimeSpan DayStart => TimeSpan.Zero;
        /// <summary>
        /// Extensions are stored without a leading dot.
        /// </summary>
        public static string BackupExtension => "bstbackup";
        public static string LogExtension => "txt";
        public static string ExcelExtension => "xlsx";
        public static string BackupFileName => "BabySleepTracker_Backup";
        public static string LogFileName => "BabySleepTracker_Log";
        public static string Separator => string.Intern(";");
        public static string NoData => string.Intern("no_data");
    }
}
