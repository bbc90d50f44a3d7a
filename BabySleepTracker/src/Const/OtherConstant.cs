/*
 * Holds time-of-day bounds, minutes per day, and backup and log file names and extensions.
 */
using System;

namespace BabySleepTracker.Const
{
    public static class OtherConstant
    {
        /// <summary>
        /// Ends one second before midnight, at 23:59:59, rather than at 24:00.
        /// </summary>
        public static TimeSpan DayEnd => new TimeSpan(23, 59, 59);
        
        public static TimeSpan DayStart => new TimeSpan(0, 0, 0);
        
        /// <summary>
        /// 24 hours × 60 minutes = 1440.
        /// </summary>
        public const int MinutesPerDay = 1440;
        
        /// <summary>
        /// Extensions have no leading dot.
        /// </summary>
        public static string BackupExtension => "bstbackup";
        public static string LogExtension => "txt";

        public static string BackupFileName => "BabySleepTracker_Backup";
        public static string LogFileName => "BabySleepTracker_Log";
    }
}
